/*
 * Each photo test builds a temporary phone storage of generated photos with Phone, starts the game
 * on it, loads the photo scene and then moves the engine on by seconds or single frames. It then
 * checks which objects are active, image alpha, positions and the gallery's sprite lists.
 * Phone.Begin resets the engine before each run, so one test can start a second phone part way
 * through. The pose and ComparisonInfo tests build their objects directly and need no storage.
 */
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 14, 15, 17 and 18: the photo wall, the year gallery, poses and ComparisonInfo.</summary>
public class PhotoTests
{
    /// <summary>36 photos loaded in scene 0, then the photo scene.</summary>
    static void PhotoScene(System.Func<int, bool> wide)
    {
        // Years follow i % 3, so each of 2015, 2016 and 2017 gets 12 photos; with wide(i) = i % 2
        // == 0, each year then has six wide and six tall photos.
        Phone.Begin(Phone.Storage(36, wide, i => 2015 + i % 3), 0);
        Engine.Run(3);
        Phone.Load(3);
    }

    /// <summary>
    /// Fade-in is checked through the alpha of the Image on the object named Photo plus the index.
    /// </summary>
    static float Alpha(int photo)
    {
        return Phone.Get<Image>("Photo" + photo).color.a;
    }

    [Fact]
    public void PhotoWallFadesSetsOfNineAndDriftsThemToTheFocus()
    {
        PhotoScene(i => i % 2 == 0);
        Vector3 start = Phone.Find("Photo0").transform.position;
        Engine.Run(2.5f);
        // After 2.5 seconds, Photo0 to Photo8 share one alpha above 0.1, while Photo9, the first
        // of the next set of nine, is still at zero.
        Assert.True(Alpha(0) > 0.1f && Alpha(8) == Alpha(0));
        Assert.Equal(0, Alpha(9));
        Assert.True(Phone.Find("show2").activeSelf && Phone.Find("show4").activeSelf);
        Assert.False(Phone.Find("show1").activeSelf);
        // Yawing the head to 180 degrees switches the markers within one frame, from show2 and
        // show4 to show1 alone.
        Phone.Find("Focus/Head").transform.eulerAngles = new Vector3(0, 180, 0);
        Engine.Frame();
        Assert.True(Phone.Find("show1").activeSelf);
        Assert.False(Phone.Find("show2").activeSelf || Phone.Find("show3").activeSelf || Phone.Find("show4").activeSelf);
        Engine.Run(6);
        // The drift shows as the distance from the origin shrinking by more than 0.1 after six
        // seconds.
        Assert.True(Phone.Find("Photo0").transform.position.magnitude < start.magnitude - 0.1f);
        Engine.Run(4.5f);
        Assert.True(Alpha(9) > 0);
        Engine.Run(31);
        // After 31 more seconds, Photo0's z is back at its starting z to three decimal places.
        Assert.Equal(start.z, Phone.Find("Photo0").transform.position.z, 3);
        // The last set's moves end when the images go back.
        Assert.Equal(0, Phone.Find("Photo27").transform.DOPause());

        // Ten photos for 36 images: the images without one go back too.
        Phone.Begin(Phone.Storage(10, i => true, i => 2016), 0);
        Engine.Run(1);
        Phone.Load(3);
        // With ten photos, Photo20 is one of the 36 images without a photo of its own, yet it
        // still returns to its z.
        start = Phone.Find("Photo20").transform.position;
        Engine.Run(44);
        Assert.Equal(start.z, Phone.Find("Photo20").transform.position.z, 3);
    }

    [Fact]
    public void YearGalleryCyclesAYearsPagesAndQuits()
    {
        PhotoScene(i => i % 2 == 0);
        YearGallery gallery = Phone.Get<YearGallery>("YearGallery");
        Assert.Equal(6, gallery.list2015h.Count);
        Assert.Equal(6, gallery.list2016s.Count);
        // Sprite names end in @ and the year, and each list holds only its year's sprites.
        Assert.True(gallery.list2017h.All(s => s.name.EndsWith("@2017")));
        // j2015 swaps the gallery and list for Page1 and the quit button, then fills its slots
        // from the 2015 lists.
        Phone.Find("YearGallery").SendMessage("j2015");
        Assert.True(Phone.Find("Page1").activeSelf);
        Assert.False(Phone.Find("Gallery1").activeSelf || Phone.Find("btnList").activeSelf);
        Assert.True(Phone.Find("quitBtn").activeSelf);
        Assert.Contains(Phone.Get<Image>("Page1/Slot0/h").sprite, gallery.list2015h);
        Assert.Contains(Phone.Get<Image>("Page1/Slot2/s").sprite, gallery.list2015s);
        Engine.Run(1);
        Assert.Equal(1, Phone.Get<Image>("Page1/Slot0/h").color.a, 3);
        Engine.Run(3.1f);
        // Page1 gives way to Page2 about 4.1 seconds after j2015.
        Assert.True(Phone.Find("Page2").activeSelf);
        Assert.False(Phone.Find("Page1").activeSelf);
        // Quite hides the quit button at once. Gallery1 is still hidden 4.5 seconds later and is
        // back within 5.5 seconds, with suiji open.
        Phone.Find("YearGallery").SendMessage("Quite");
        Assert.False(Phone.Find("quitBtn").activeSelf);
        Engine.Run(4.5f);
        Assert.False(Phone.Find("Gallery1").activeSelf);
        Engine.Run(1);
        Assert.True(Phone.Find("Gallery1").activeSelf && Phone.Find("btnList").activeSelf);
        Assert.True(suiji.instance.isOpen);

        // All photos on a phone that has none: empty pages cycle, and Quite still ends them.
        Phone.Begin(Phone.Storage(0, i => true, i => 2016), 0);
        Engine.Run(1);
        Phone.Load(3);
        Phone.Find("YearGallery").SendMessage("jAll");
        Engine.Run(2);
        Phone.Find("YearGallery").SendMessage("Quite");
        Engine.Run(5.5f);
        Assert.True(Phone.Find("Gallery1").activeSelf && Phone.Find("btnList").activeSelf);
    }

    [Fact]
    public void YearWithOneShapeMissingDoesNothing()
    {
        // Here every 2015 photo (i % 3 == 0) is wide, so list2015s is empty, and j2015 leaves the
        // gallery untouched.
        PhotoScene(i => i % 3 == 0 || i % 2 == 0);
        Assert.Empty(Phone.Get<YearGallery>("YearGallery").list2015s);
        Phone.Find("YearGallery").SendMessage("j2015");
        Assert.True(Phone.Find("Gallery1").activeSelf);
        Assert.False(Phone.Find("quitBtn").activeSelf);
        Assert.False(Phone.Find("Page1").activeSelf);
    }

    [Fact]
    public void PosesAgreeAndRightHandedMatricesFlipZ()
    {
        Quaternion turn = Quaternion.Euler(10, 70, 30);
        Pose3D pose = new Pose3D(new Vector3(1, 2, 3), turn);
        // Column 3 of the matrix holds the position, and turning it back into a Pose3D recovers
        // both the position and the angles.
        Assert.Equal(3, pose.Matrix.GetColumn(3).z);
        Pose3D back = new Pose3D(pose.Matrix);
        Assert.Equal(new Vector3(1, 2, 3), back.Position);
        Vector3 angles = back.Orientation.eulerAngles;
        Assert.Equal(10, angles.x, 2);
        Assert.Equal(70, angles.y, 2);
        Assert.Equal(30, angles.z, 2);

        MutablePose3D flipped = new MutablePose3D();
        flipped.SetRightHanded(pose.Matrix);
        // SetRightHanded negates z, and it negates the x and y angles, so 10 and 70 come back as
        // 350 and 290 while z stays at 30.
        Assert.Equal(new Vector3(1, 2, -3), flipped.Position);
        angles = flipped.Orientation.eulerAngles;
        Assert.Equal(350, angles.x, 2);
        Assert.Equal(290, angles.y, 2);
        Assert.Equal(30, angles.z, 2);
    }

    [Fact]
    public void ComparisonInfoMatchesBoxToDcimWhenCountsDiffer()
    {
        Engine.Reset();
        ComparisonInfo info = new GameObject("ComparisonInfo").AddComponent<ComparisonInfo>();
        List<string> box = new List<string> { "b", "c" };
        // Both fields are private, so reflection sets them.
        typeof(ComparisonInfo).GetField("DCIM", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(info, new List<string> { "a", "b", "d" });
        typeof(ComparisonInfo).GetField("Box", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(info, box);
        Engine.Frame();
        // Box is reordered in place. b is found in DCIM and stays, c is not in DCIM and goes, and
        // DCIM's other names, a then d, follow.
        Assert.Equal(new[] { "b", "a", "d" }, box);
    }
}
