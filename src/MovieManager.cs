using UnityEngine;
using RenderHeads.Media.AVProVideo;

/// <summary>
/// Plays the scene's clips from StreamingAssets and raises OnMovieEnd when one finishes.
/// </summary>
public class MovieManager : MonoBehaviour
{
    public static MovieManager _instance;
    public MediaPlayer _MediaPlayer;
    public static event System.Action OnMovieEnd;
    private bool isEnd;

    void Awake()
    {
        _instance = this;
    }

    void Update()
    {
        // Raised once each time the player turns finished; a clip that is playing again clears the
        // guard.
        if (!_MediaPlayer.Control.IsFinished())
        {
            isEnd = false;
        }
        else if (!isEnd)
        {
            isEnd = true;
            if (OnMovieEnd != null)
            {
                OnMovieEnd();
            }
        }
    }

    public void PlayMovie(string name, bool loop)
    {
        _MediaPlayer.m_Loop = loop;
        _MediaPlayer.OpenVideoFromFile(MediaPlayer.FileLocation.RelativeToStreamingAssetsFolder, name + ".mp4", true);
    }

    /// <summary>
    /// True once the clip has played that many seconds; pauses it then when asked.
    /// </summary>
    public bool CheckFrame(int second, bool pause)
    {
        if (_MediaPlayer.Control.GetCurrentTimeMs() < second * 1000)
        {
            return false;
        }
        if (pause)
        {
            _MediaPlayer.Control.Pause();
        }
        return true;
    }

    public bool CheckFrameNoPause(int second)
    {
        return CheckFrame(second, false);
    }
}
