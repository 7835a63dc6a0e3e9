/*
 * Core playback types: error codes, player and texture-producer interfaces, and enums for target
 * platform and stereo frame packing.
 */
using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
    public enum ErrorCode
    {
        None = 0,
        LoadFailed = 100
    }

    public interface IMediaPlayer
    {
        void Update();
        void Render();
    }

    public interface IMediaProducer
    {
        Texture GetTexture();
        int GetTextureFrameCount();
        bool RequiresVerticalFlip();
    }

    public enum Platform
    {
        Windows = 0,
        MacOSX,
        iOS,
        tvOS,
        Android,
        WindowsPhone,
        WindowsUWP,
        /// <summary>
        /// Count equals the seven platforms listed before it; Unknown sits apart at 100.
        /// </summary>
        Count,
        Unknown = 100
    }

    public enum StereoPacking
    {
        None = 0,
        TopBottom,
        LeftRight
    }
}
