using System;
using System.IO;
using System.Reflection;
using RenderHeads.Media.AVProVideo;
using StbImageWriteSharp;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A phone's storage made in a temporary folder, and the game started on it through the player.</summary>
static class Phone
{
    /// <summary>Photo i is wide when wide(i), else tall, and dated in year(i).</summary>
    public static string Storage(int photos, Func<int, bool> wide, Func<int, int> year, params string[] videos)
    {
        string storage = Path.Combine(Path.GetTempPath(), "phone" + Guid.NewGuid().ToString("N"));
        string camera = storage + "/DCIM/Camera";
        Directory.CreateDirectory(camera);
        for (int i = 0; i < photos; i++)
        {
            int w = wide(i) ? 24 : 16, h = wide(i) ? 16 : 24;
            string path = camera + "/IMG_" + i + ".jpg";
            using (FileStream file = File.Create(path))
            {
                new ImageWriter().WriteJpg(new byte[w * h * 3], w, h, ColorComponents.RedGreenBlue, file, 90);
            }
            File.SetLastWriteTime(path, new DateTime(year(i), 6, 1));
        }
        foreach (string video in videos) File.WriteAllText(camera + "/" + video, "");
        return storage;
    }

    public static void Begin(string storage, int scene)
    {
        Engine.Reset();
        foreach (FieldInfo f in typeof(GameConst).GetFields()) f.SetValue(null, Activator.CreateInstance(f.FieldType));
        MediaPlayer.ClipSeconds = 30;
        MojingVRHead.Instance.VRModeEnabled = true;
        Player.Setup(storage);
        Load(scene);
    }

    /// <summary>Loads the scene and runs the frame that wakes it.</summary>
    public static void Load(int scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame();
        Engine.Frame();
    }

    public static GameObject Find(string path)
    {
        return Engine.Find(path);
    }

    public static T Get<T>(string path)
    {
        return Engine.Find(path).GetComponent<T>();
    }
}
