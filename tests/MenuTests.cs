/*
 * Checks the start menu scene and the cube in scene 2 by sending method names to scene objects
 * with SendMessage and advancing simulated time with Engine.Run or Engine.Frame. The gaze facts
 * drive GazeFuse through the static GazeInputModule target and fraction, one frame per step. The
 * collection fact writes GameConst's static LockNumber fields through reflection.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 6, 7, 10 and 11: the start menu's panels, the gaze fuse and the cube.</summary>
public class MenuTests
{
    /// <summary>
    /// A storage path with no items, built once and shared by all facts in the class.
    /// </summary>
    static readonly string Empty = Phone.Storage(0, i => true, i => 2016);

    static void Send(string method)
    {
        Phone.Find("StartMenu").SendMessage(method);
    }

    [Fact]
    public void CollectionShowsTheShareOfTheFortyFourItems()
    {
        Phone.Begin(Empty, 1);
        Image bar = Phone.Get<Image>("UI2/Plan/Image");
        Text text = Phone.Get<Text>("UI2/Plan/Text");
        // Max and Min are sent before CollectionGame, which then shows the share on the bar and as
        // a whole percent.
        Send("Max");
        Send("CollectionGame");
        Assert.True(Phone.Find("UI2").activeSelf);
        Assert.False(Phone.Find("StartUI").activeSelf);
        Assert.Equal(1, bar.fillAmount, 4);
        Assert.Equal("100%", text.text);
        Send("Min");
        Send("CollectionGame");
        Assert.Equal(0, bar.fillAmount);
        Assert.Equal("0%", text.text);
        foreach (System.Reflection.FieldInfo f in typeof(GameConst).GetFields())
        {
            // Sets to 1 every static LockNumber field whose number after the ten-letter prefix is
            // at most 11. The result of 25% means 11 of the 44 items, so eleven fields match.
            if (f.Name.StartsWith("LockNumber") && int.Parse(f.Name.Substring(10)) <= 11) f.SetValue(null, 1f);
        }
        Send("CollectionGame");
        Assert.Equal(0.25f, bar.fillAmount, 4);
        Assert.Equal("25%", text.text);
    }

    [Fact]
    public void AboutScrollsFromItsStartAndStopsWhenClosed()
    {
        Phone.Begin(Empty, 1);
        Transform image = Phone.Find("MainUI/About/Back/Image").transform;
        // The image is moved off its start first, so a world y of -3 right after AboutGame shows
        // that opening resets it.
        image.localPosition = new Vector3(0, 5, 0);
        Send("AboutGame");
        Assert.True(Phone.Find("About").activeSelf);
        Assert.Equal(-3, image.position.y, 3);
        Engine.Run(15);
        // After 15 s the image has moved from -3 to 2.5. After CloseUI, five more seconds leave it
        // there.
        Assert.Equal(2.5f, image.position.y, 1);
        Send("CloseUI");
        Assert.False(Phone.Find("About").activeSelf);
        Assert.True(Phone.Find("StartUI").activeSelf);
        Engine.Run(5);
        Assert.Equal(2.5f, image.position.y, 1);
    }

    [Fact]
    public void GazeFuseFollowsItsTargetUpToTheEdge()
    {
        Phone.Begin(Empty, 1);
        // The intro clip is cut to 0.1 s so that it ends within 0.2 s and the gaze image is shown.
        MediaPlayerEnds();
        Image image = Phone.Get<Image>("GazeImage");
        GameObject target = Phone.Find("gazeGameObject"), other = Phone.Find("Head");
        Gaze(target, 0.5f);
        Assert.Equal(0.5f, image.fillAmount);
        // Half a fuse on the target does not set ifin. A fraction of 0.9 sets it and 0.89 clears
        // it, so the edge lies between them.
        Assert.False(GazeFuse.ifin);
        // Gazing at another object keeps the fill that the target left.
        Gaze(other, 0.3f);
        Assert.Equal(0.5f, image.fillAmount);
        Gaze(target, 0.9f);
        Assert.True(GazeFuse.ifin);
        Gaze(target, 0.89f);
        Assert.False(GazeFuse.ifin);

        // With no target set, any object drives the fill. The exception is an object on layer 9,
        // which leaves both the fill and ifin as they were.
        Phone.Get<GazeFuse>("GazeImage").gazeGameObject = null;
        Gaze(other, 0.4f);
        Assert.Equal(0.4f, image.fillAmount);
        GazeFuse.ifin = true;
        other.layer = 9;
        Gaze(other, 0.2f);
        Assert.Equal(0.4f, image.fillAmount);
        Assert.True(GazeFuse.ifin);
    }

    static void MediaPlayerEnds()
    {
        RenderHeads.Media.AVProVideo.MediaPlayer.ClipSeconds = 0.1f;
        Engine.Run(0.2f);
        Assert.True(Phone.Find("GazeImage").activeSelf);
    }

    static void Gaze(GameObject target, float fraction)
    {
        // Sets the static gaze object and fraction, then runs one frame so GazeFuse reads them.
        GazeInputModule.gazeGameObject = target;
        GazeInputModule.gazeFraction = fraction;
        Engine.Frame();
    }

    [Fact]
    public void CubeTakesARandomOpaqueColourAndWhiteOnLeave()
    {
        Phone.Begin(Empty, 2);
        Renderer cube = Phone.Get<Renderer>("Cube");
        Phone.Find("Cube").SendMessage("MyPointerEnter");
        Color first = cube.material.color;
        // A second enter must change the red part while alpha stays 1. Leaving resets the colour
        // to white.
        Phone.Find("Cube").SendMessage("MyPointerEnter");
        Assert.Equal(1, cube.material.color.a);
        Assert.NotEqual(first.r, cube.material.color.r);
        Phone.Find("Cube").SendMessage("MyPointerLeave");
        Assert.Equal(Color.white, cube.material.color);
    }
}
