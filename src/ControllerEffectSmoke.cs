using UnityEngine;

/// <summary>
/// A rocket's smoke trail; it remembers its rocket so that it can be put back after being detached.
/// </summary>
public class ControllerEffectSmoke : MonoBehaviour
{
    public Transform parent;

    void Awake()
    {
        parent = transform.parent;
    }
}
