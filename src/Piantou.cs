using UnityEngine;

public class Piantou : MonoBehaviour
{
    void OnEnable()
    {
        MovieManager.OnMovieEnd += MovieEnd;
    }

    void OnDisable()
    {
        MovieManager.OnMovieEnd -= MovieEnd;
    }

    void MovieEnd()
    {
        // Whichever clip ends, scene 1 is loaded. The handler is only attached while this object
        // is enabled.
        ScenesManagers.CreateInstance().LoadScene(1, true);
    }
}
