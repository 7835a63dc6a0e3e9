/*
 * Opens a video by absolute path from the folder in FilesManager.Pictures through the assigned
 * media player, with looping chosen per call.
 */
using UnityEngine;
using RenderHeads.Media.AVProVideo;

/// <summary>
/// Plays the phone's own videos from the camera folder.
/// </summary>
public class MovieLoadForAndroid : MonoBehaviour
{
    public static MovieLoadForAndroid _instance;
    public MediaPlayer _MediaPlayer;
    public int CurrentIndex;
    public string nowPlayingMovie;

    void Awake()
    {
        _instance = this;
    }

    public void PlayMovie(string name, bool loop)
    {
        _MediaPlayer.m_Loop = loop;
        // The path is FilesManager.Pictures, a slash, then the file name, so Pictures must already
        // be set, as MyMovieList's Awake does.
        _MediaPlayer.OpenVideoFromFile(MediaPlayer.FileLocation.AbsolutePathOrURL, FilesManager.Pictures + "/" + name, true);
    }
}
