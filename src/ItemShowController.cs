/*
 * Component whose OnEnable is empty, so enabling it does nothing.
 */
using UnityEngine;

public class ItemShowController : MonoBehaviour
{
    void OnEnable()
    {

    }
}
