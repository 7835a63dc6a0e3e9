/*
 * Checks which clips play in scenes 0, 1, 2 and 4, and what follows when each ends. The facts set
 * MediaPlayer.ClipSeconds as the clip length and advance simulated time with Engine.Run. They read
 * the current player through MovieManager._instance, and the bubble screen and the file list
 * through their objects in the scene.
 */
using System.Linq;
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 3, 5, 8, 9 and 12: the clips and the scenes they lead to.</summary>
public class MovieTests
{
    static readonly string Empty = Phone.Storage(0, i => true, i => 2016);

    static MediaPlayer Clip()
    {
        // The player MovieManager is using at the moment. It is read fresh on each call because
        // the facts check it after clips change.
        return MovieManager._instance._MediaPlayer;
    }

    [Fact]
    public void IntroEndLoadsTheStartMenu()
    {
        Phone.Begin(Empty, 0);
        MediaPlayer.ClipSeconds = 1;
        // With 1 s clips, the start menu is absent at 0.9 s and loaded by 1.1 s, by which time
        // Piantou is gone.
        Engine.Run(0.9f);
        Assert.Null(Phone.Find("StartMenu"));
        Engine.Run(0.2f);
        Assert.NotNull(Phone.Find("StartMenu"));
        Assert.Null(Phone.Find("Piantou"));
    }

    [Fact]
    public void StartMenuAppearsWhenMovie01EndsAndAtOnceLater()
    {
        Phone.Begin(Empty, 1);
        MediaPlayer.ClipSeconds = 1;
        // The head is turned to yaw 90 before movie 01 ends, and MovieTransform takes that yaw
        // when 0-2.mp4 starts.
        Phone.Find("Head").transform.eulerAngles = new Vector3(0, 90, 0);
        Assert.False(Phone.Find("MainUI").activeSelf);
        Engine.Run(1.1f);
        Assert.True(Phone.Find("MainUI").activeSelf);
        Assert.True(Phone.Find("GazeImage").activeSelf);
        Assert.Equal("0-2.mp4", Clip().m_VideoPath);
        Assert.Equal(90, Phone.Find("MovieTransform").transform.eulerAngles.y, 2);
        Engine.Run(1.1f);
        // 2.2 s in total is past the end of a second 1 s clip, yet the clip still plays.
        Assert.True(Clip().Control.IsPlaying());

        // Loading scene 1 again shows MainUI at once, with no wait for movie 01.
        Phone.Load(1);
        Assert.True(Phone.Find("MainUI").activeSelf);
        Assert.Equal("0-2.mp4", Clip().m_VideoPath);
        Phone.Find("StartMenu").SendMessage("StartGame");
        Assert.True(Phone.Find("SelectUI").activeSelf);
        Assert.False(Phone.Find("StartUI").activeSelf);
        Phone.Find("StartMenu").SendMessage("CourseGame");
        // CloseUI after CourseGame hides UI1 and shows StartUI again.
        Phone.Find("StartMenu").SendMessage("CloseUI");
        Assert.False(Phone.Find("UI1").activeSelf);
        Assert.True(Phone.Find("StartUI").activeSelf);
        Phone.Find("StartMenu").SendMessage("PlayingGame2");
        // MyMovieList is found only after a frame, so PlayingGame2 leads to a scene change.
        Engine.Frame();
        Assert.NotNull(Phone.Find("MyMovieList"));
    }

    [Fact]
    public void StoryFilmPlaysClipsOneToFourWithTheirCues()
    {
        Phone.Begin(Empty, 2);
        MediaPlayer.ClipSeconds = 40;
        Phone.Find("Head").transform.eulerAngles = new Vector3(0, 45, 0);
        Assert.Equal("1.mp4", Clip().m_VideoPath);
        // Traced with 40 s clips: MovieBj turns true between 19.8 s and 20.1 s of clip 1. At 40.1
        // s clip 2 runs, MovieBj is cleared and MovieTrans has the head's yaw of 45. By 78.3 s
        // MovieBj is true again. At 80.3 s clip 3 plays, and at 120.3 s clip 4. At 161.3 s clip 4
        // is still loaded and finished, so the chain stops there.
        Engine.Run(19.8f);
        Assert.False(GameConst.MovieBj);
        Engine.Run(0.3f);
        Assert.True(GameConst.MovieBj);
        Engine.Run(20f);
        Assert.Equal("2.mp4", Clip().m_VideoPath);
        Assert.False(GameConst.MovieBj);
        Assert.Equal(45, Phone.Find("MovieTrans").transform.eulerAngles.y, 2);
        Engine.Run(38.2f);
        Assert.True(GameConst.MovieBj);
        Engine.Run(2f);
        Assert.Equal("3.mp4", Clip().m_VideoPath);
        Engine.Run(40f);
        Assert.Equal("4.mp4", Clip().m_VideoPath);
        Engine.Run(41f);
        Assert.Equal("4.mp4", Clip().m_VideoPath);
        Assert.True(Clip().Control.IsFinished());
    }

    [Fact]
    public void BubbleClipClosesWhenItFinishes()
    {
        Phone.Begin(Empty, 2);
        Phone.Find("Bubble").SendMessage("OpenMovie");
        MediaPlayer screen = Phone.Get<MediaPlayer>("CurveMediaPlayer");
        Assert.True(screen.gameObject.activeSelf);
        Assert.Equal("2D.mp4", screen.m_VideoPath);
        // ClipSeconds is set after OpenMovie, and the 1 s timing still holds for this clip. qipao
        // is true at 0.9 s and false by 1.1 s, when the screen is hidden and stopped.
        MediaPlayer.ClipSeconds = 1;
        Engine.Run(0.9f);
        Assert.True(Movie2D._instance.qipao);
        Engine.Run(0.2f);
        Assert.False(Movie2D._instance.qipao);
        Assert.False(screen.gameObject.activeSelf);
        Assert.False(screen.Control.IsPlaying());
    }

    [Fact]
    public void VideoButtonPlaysItsFileAndAnUnnamedOneDoesNothing()
    {
        string storage = Phone.Storage(0, i => true, i => 2016, "a.mp4", "b.mp4");
        Phone.Begin(storage, 4);
        // The list holds the file names from DCIM/Camera. They are compared sorted because their
        // order is not checked.
        Assert.Equal(new[] { "a.mp4", "b.mp4" }, MyMovieList._instance.list.ToArray().OrderBy(n => n));
        Phone.Get<Button>("b.mp4").onClick.Invoke();
        MediaPlayer player = Phone.Get<MediaPlayer>("_MediaPlayer");
        // A button named after a file plays that file by its full path, loops it, and records its
        // list index and name.
        Assert.Equal(storage + "/DCIM/Camera/b.mp4", player.m_VideoPath);
        Assert.True(player.m_Loop);
        Assert.Equal(MyMovieList._instance.list.IndexOf("b.mp4"), MovieLoadForAndroid._instance.CurrentIndex);
        Assert.Equal("b.mp4", MovieLoadForAndroid._instance.nowPlayingMovie);

        // Child 5 of the list has an empty name. Clicking it leaves b.mp4 as the file and path
        // playing.
        Assert.Equal(string.Empty, Phone.Find("MyMovieList").transform.GetChild(5).name);
        Phone.Find("MyMovieList").transform.GetChild(5).GetComponent<Button>().onClick.Invoke();
        Assert.Equal("b.mp4", MovieLoadForAndroid._instance.nowPlayingMovie);
        Assert.Equal(storage + "/DCIM/Camera/b.mp4", player.m_VideoPath);
    }
}
