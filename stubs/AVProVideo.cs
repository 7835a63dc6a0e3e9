// Stand-in for AVPro Video's MediaPlayer (RenderHeads.Media.AVProVideo), a video renderer. Nothing is
// decoded: every clip lasts MediaPlayer.ClipSeconds of game time, and a looping clip never finishes.
using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
    public interface IMediaControl
    {
        bool IsPlaying();
        bool IsFinished();
        float GetCurrentTimeMs();
        void Pause();
    }

    public class MediaPlayer : MonoBehaviour, IMediaControl
    {
        public enum FileLocation
        {
            AbsolutePathOrURL,
            RelativeToStreamingAssetsFolder
        }

        public static float ClipSeconds = 30;
        public FileLocation m_VideoLocation = FileLocation.RelativeToStreamingAssetsFolder;
        public string m_VideoPath;
        public bool m_Loop;
        public bool m_AutoStart;
        bool playing, finished;
        float seconds;

        public IMediaControl Control { get { return this; } }

        void Start()
        {
            if (m_AutoStart) OpenVideoFromFile(m_VideoLocation, m_VideoPath, true);
        }

        void Update()
        {
            if (!playing) return;
            seconds += Time.deltaTime;
            if (seconds < ClipSeconds) return;
            if (m_Loop)
            {
                seconds -= ClipSeconds;
                return;
            }
            seconds = ClipSeconds;
            playing = false;
            finished = true;
        }

        /// <summary>m_VideoPath reads the path as given.</summary>
        public bool OpenVideoFromFile(FileLocation location, string path, bool autoPlay)
        {
            m_VideoLocation = location;
            m_VideoPath = path;
            seconds = 0;
            finished = false;
            playing = autoPlay;
            return true;
        }

        public void CloseVideo()
        {
            playing = finished = false;
            seconds = 0;
        }

        bool IMediaControl.IsPlaying() { return playing; }
        bool IMediaControl.IsFinished() { return finished; }
        float IMediaControl.GetCurrentTimeMs() { return seconds * 1000; }
        void IMediaControl.Pause() { playing = false; }
    }
}
