using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScene : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // "Begin" must be listed in Build Settings or loading fails.
        SceneManager.LoadScene("Begin");
    }
}
