/*
 * Loads the scene at build index 1 as soon as this component starts.
 */
using UnityEngine;

public class SplashVideo : MonoBehaviour
{
    public bool vitalSplash;
    public bool gssSplash;
    public bool titanSplash;
    public bool whiplashSplash;
    public bool tFGSplash;

    private void Start()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
    }
}
