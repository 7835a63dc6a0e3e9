/*
 * Checks the loading scene, its first menu, the glasses setting and the folder queries as xUnit
 * facts. Each fact builds a storage path with Phone.Storage, starts a scene with Phone.Begin or
 * Phone.Load, and advances simulated time with Engine.Run or Engine.Frame. It then asserts on
 * scene objects found by name and on static state such as Test.instance, GameConst,
 * MojingVRHead.Instance and FilesManager. The first fact starts the scene three times on the same
 * storage, so its later steps depend on the cache files that the earlier runs left in
 * Application.persistentDataPath.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 1, 2, 4 and 13: the loading scene, its menus, the glasses and the folders.</summary>
public class LoadingTests
{
    /// <summary>
    /// Keeps the text after the last '@' of each sprite name and sorts it, so "IMG_3.jpg@2018"
    /// gives "2018". A name without '@' is kept whole, since LastIndexOf returns -1 and Substring
    /// then starts at 0.
    /// </summary>
    static string[] Years(System.Collections.Generic.List<Sprite> sprites)
    {
        return sprites.Select(s => s.name.Substring(s.name.LastIndexOf('@') + 1)).OrderBy(y => y).ToArray();
    }

    [Fact]
    public void PhotosLoadSplitByShapeAndComeFromTheCacheNextTime()
    {
        string storage = Phone.Storage(4, i => i < 2, i => 2015 + i);
        // A phone whose culture writes dates year first, with dashes.
        CultureInfo culture = CultureInfo.CurrentCulture;
        // InvariantCulture is read-only, so it is cloned before ShortDatePattern is changed.
        // Setting the pattern on the shared instance would throw.
        CultureInfo.CurrentCulture = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern = "yyyy-MM-dd";
        Phone.Begin(storage, 0);
        Assert.False(Phone.Find("ui1").activeSelf);
        Engine.Run(1);
        // The original culture is put back once the load has run, before the remaining checks.
        CultureInfo.CurrentCulture = culture;
        // The first two characters are the index and '@', so the four sprites must come in order 0
        // to 3.
        Assert.Equal(new[] { "0@", "1@", "2@", "3@" }, Test.instance.tupian2.Select(s => s.name.Substring(0, 2)));
        Assert.Equal(new[] { "2015", "2016" }, Years(Test.instance.H));
        Assert.Equal(new[] { "2017", "2018" }, Years(Test.instance.W));
        // The cache file is named after the source file, then '@', its year and ".png".
        Assert.True(File.Exists(Application.persistentDataPath + "/IMG_3.jpg@2018.png"));
        Assert.Equal(1, Test.instance.image.fillAmount);
        Assert.False(Phone.Find("c").activeSelf);
        Assert.True(Phone.Find("ui1").activeSelf);
        // The show object stays hidden right after Show and appears within 0.12 s of simulated
        // time.
        Phone.Find("Loader").SendMessage("Show");
        Assert.False(Phone.Find("c3").activeSelf);
        Assert.False(Phone.Find("show").activeSelf);
        Engine.Run(0.12f);
        Assert.True(Phone.Find("show").activeSelf);

        // This is a second start on the same storage, so the cache files from the first run are
        // still there. The sprite names carry the year, for example IMG_0.jpg@2015.
        Phone.Begin(storage, 0);
        Engine.Run(1);
        Assert.Equal(4, Test.instance.tupian2.Count);
        Assert.Contains("IMG_0.jpg@2015", Test.instance.tupian2.Select(s => s.name));
        Assert.Equal(new[] { "2015", "2016" }, Years(Test.instance.H));
        Assert.True(Phone.Find("ui1").activeSelf);

        // A lost cache file and a file that is none: the cache is made again, the other file stays.
        string data = Application.persistentDataPath;
        // One cache file is removed and an unrelated empty file is added. After the run, all four
        // sprites and both W years are back, and 0.log is left in place.
        File.Delete(data + "/IMG_3.jpg@2018.png");
        File.WriteAllText(data + "/0.log", "");
        Phone.Begin(storage, 0);
        Engine.Run(1);
        Assert.Equal(new[] { "0@", "1@", "2@", "3@" }, Test.instance.tupian2.Select(s => s.name.Substring(0, 2)));
        Assert.Equal(new[] { "2017", "2018" }, Years(Test.instance.W));
        Assert.True(File.Exists(data + "/0.log"));

        // More than 200 cached files: the first 200 are read.
        string full = Phone.Storage(0, i => true, i => 2016);
        Player.Setup(full);
        // Copies one cache file under 201 names, and the load keeps 200 of them. Run(13) gives
        // this larger load more simulated time.
        for (int i = 0; i < 201; i++) File.Copy(data + "/IMG_0.jpg@2015.png", Application.persistentDataPath + "/IMG_" + i + ".jpg@2015.png");
        Phone.Begin(full, 0);
        Engine.Run(13);
        Assert.Equal(200, Test.instance.tupian2.Count);
        Assert.True(Phone.Find("ui1").activeSelf);
    }

    [Fact]
    public void FirstMenuSpinsSwapsPanelsAndLoadsTheStartMenu()
    {
        string storage = Phone.Storage(0, i => true, i => 2016);
        Phone.Begin(storage, 0);
        Transform spinner = Phone.Get<RotateLoding>("RotateLoding").image.transform;
        float z = spinner.eulerAngles.z;
        Engine.Frame();
        // One frame turns the spinner by 320 degrees modulo 360, for example z from 100 to 60. The
        // angle is compared to two decimals.
        Assert.Equal((z + 320) % 360, spinner.eulerAngles.z, 2);
        GameObject menu = Phone.Find("RotateLoding");
        // JI swaps ui1 for ui2, About swaps ui2 for ui3, and Exit swaps back. The panel checks
        // depend on this order.
        menu.SendMessage("JI");
        Assert.False(Phone.Find("ui1").activeSelf);
        Assert.True(Phone.Find("ui2").activeSelf);
        menu.SendMessage("About");
        Assert.True(Phone.Find("ui3").activeSelf);
        Assert.False(Phone.Find("ui2").activeSelf);
        menu.SendMessage("Exit");
        Assert.False(Phone.Find("ui3").activeSelf);
        Assert.True(Phone.Find("ui2").activeSelf);
        menu.SendMessage("YesJi");
        // StartMenu is only looked for after a frame following YesJi, so the scene change needs
        // that frame.
        Engine.Frame();
        Assert.True(GameConst.isJi);
        Assert.NotNull(Phone.Find("StartMenu"));

        // isJi is still true from YesJi above. The check below therefore shows that a new start
        // with the Phone choice leaves it false.
        Phone.Begin(storage, 0);
        Phone.Find("RotateLoding").SendMessage("Phone");
        Engine.Frame();
        Assert.True(GameConst.isphone);
        Assert.False(GameConst.isJi);
        Assert.NotNull(Phone.Find("StartMenu"));
    }

    [Fact]
    public void GlassesFollowIsJiAndPhoneModeTurnsVrOff()
    {
        string storage = Phone.Storage(0, i => true, i => 2016);
        Phone.Begin(storage, 0);
        // Right after Begin, before the flags are set, the glasses are MojingII with VR mode on.
        Assert.Equal(MojingVRHead.GlassesTypes.MojingII, MojingVRHead.Instance.GlassesType);
        Assert.True(MojingVRHead.Instance.VRModeEnabled);
        GameConst.isJi = true;
        GameConst.isphone = true;
        // Both flags are set before Load, so the new scene reads them: isJi gives MojingIV, and
        // isphone turns VR mode off.
        Phone.Load(1);
        Assert.Equal(MojingVRHead.GlassesTypes.MojingIV, MojingVRHead.Instance.GlassesType);
        Assert.False(MojingVRHead.Instance.VRModeEnabled);
        GameConst.isJi = false;
        // With isJi cleared, the next load goes back to MojingII. VR mode is not checked here.
        Phone.Load(2);
        Assert.Equal(MojingVRHead.GlassesTypes.MojingII, MojingVRHead.Instance.GlassesType);
    }

    [Fact]
    public void FolderQueriesFindTheCameraFolderAndItsVideos()
    {
        // The extra names become files in DCIM/Camera, as the paths asserted below show. c.mp4 is
        // added one folder deeper.
        string storage = Phone.Storage(1, i => true, i => 2016, "a.mp4", "b.mp4.tmp");
        string camera = storage + "/DCIM/Camera";
        Directory.CreateDirectory(camera + "/sub1/sub2");
        File.WriteAllText(camera + "/sub1/c.mp4", "");
        Player.Setup(storage);
        // The default list drops b.mp4.tmp and the file in sub1. GetFileName and GetSDFileName
        // below keep the .tmp file.
        Assert.Equal(new[] { camera + "/a.mp4" }, FilesManager.GetDefaultFiles());
        Assert.Equal(camera, FilesManager.Pictures);
        Assert.Equal(camera, FilesManager.GetDefaultPath());
        Assert.Equal(storage, FilesManager.GetRootPath());
        Assert.Equal(storage + "/Android/data/com.games.media/", FilesManager.GetPcRootPath());
        Assert.Equal(new[] { camera + "/a.mp4", camera + "/b.mp4.tmp" }, FilesManager.GetFileName().OrderBy(n => n));
        Assert.Null(FilesManager.GetFileName(camera));
        Assert.Equal(new[] { camera + "/a.mp4", camera + "/b.mp4.tmp" }, FilesManager.GetSDFileName().OrderBy(n => n));
        // These calls must run in this order. After GetChildPath("sub1") lists sub2, GetNowFiles
        // returns the files of sub1, so the folder last asked for sets what GetNowFiles reads.
        Assert.Equal(new[] { "sub1" }, FilesManager.GetChildPath(camera, true));
        Assert.Equal(new[] { "sub2" }, FilesManager.GetChildPath("sub1"));
        Assert.Equal(new[] { camera + "/sub1/c.mp4" }, FilesManager.GetNowFiles());
        Assert.Empty(FilesManager.GetChildPath("sub2"));
    }
}
