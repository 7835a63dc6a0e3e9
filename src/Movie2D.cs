using UnityEngine;
using RenderHeads.Media.AVProVideo;

/// <summary>
/// The 2D clip on the curved screen, opened by gazing at the bubble. MainMenu closes it when it
/// finishes.
/// </summary>
public class Movie2D : MonoBehaviour
{
    public static Movie2D _instance;
    public bool qipao;
    public MediaPlayer CurveMediaPlayer;

    void Awake()
    {
        _instance = this;
    }

    public void OpenMovie()
    {
        CurveMediaPlayer.gameObject.SetActive(true);
        CurveMediaPlayer.OpenVideoFromFile(MediaPlayer.FileLocation.RelativeToStreamingAssetsFolder, "2D.mp4", true);
        qipao = true;
    }

    public void CloseMovie()
    {
        CurveMediaPlayer.CloseVideo();
        CurveMediaPlayer.gameObject.SetActive(false);
    }
}
