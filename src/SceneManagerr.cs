/*
 * Declares the enums naming movies and scenes, and a lazily created scene loader that hands the
 * same instance to every caller and loads scenes by build index, either synchronously or
 * asynchronously.
 */
using RenderHeads.Media.AVProVideo;
 using UnityEngine.SceneManagement;
using UnityEngine;
public enum MovieState
{ 
    Null = 0,
    Movie01,
    Movie1,
    Movie2,
    Movie3,
    Movie4,
    Movie6,
    Movie511,
    Movie512,
    Movie512A,
    Movie512B,
    Movie512C,
    Movie52,
    Movie52B,
    Movie52A,
    Movie24,
    Movie31,
    Movie32,
    Movie33,
    Movie33A,
    Movie33B,
    Movie41,
    Movie42,
    Movie43A,
    MovieC31,
    MovieC11,
    Movie2D

}
public enum SceneState
{
        /// <summary>
        /// Piantou is value 0, the default for an unset field of this type.
        /// </summary>
        Piantou = 0,
        Startmenu,
        Null,
        Mainmenu
}

/// <summary>
/// Loads scenes by build index; CreateInstance keeps one instance.
/// </summary>
public class ScenesManagers
{
    private static ScenesManagers instance;

    public static ScenesManagers CreateInstance()
    {
        if (instance == null)
        {
            instance = new ScenesManagers();
        }
        return instance;
    }

    public void LoadScene(int index, bool isAsync)
    {
        if (isAsync)
        {
            // The returned async operation is discarded, so callers cannot track progress or
            // completion.
            SceneManager.LoadSceneAsync(index);
        }
        else
        {
            SceneManager.LoadScene(index);
        }
    }
}
