// The start: does Unity's part for the game's scripts. It builds the five scenes with the objects
// their scripts need, runs frames and takes typed commands (README lists them). No game logic.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
    /// <summary>
    /// Takes the storage folder from the first argument, or "storage" under the working directory.
    /// LoadScene only marks scene 0 as pending, and this Frame builds it at the frame's end, so the
    /// new scripts get Awake and Start on the first frame that a later "wait" runs.
    /// </summary>
    public static void Main(string[] args)
    {
        Setup(args.Length > 0 ? args[0] : "storage");
        SceneManager.LoadScene(0);
        Engine.Frame();
        string line;
        // Stops once "quit" has set QuitRequested, or when input ends; the flag is checked before
        // each read, so lines after "quit" are never handled.
        while (!Application.QuitRequested && (line = Console.ReadLine()) != null)
        {
            try
            {
                // Splitting on single spaces means an object name that contains a space cannot be
                // given.
                Command(line.Split(' '));
            }
            catch (Exception e)
            {
                // A missing argument, a number that does not parse, or an object that Find reports
                // missing all land here, and the loop goes on with the next line.
                Console.WriteLine("? " + line + ": " + e.Message);
            }
        }
        // Reaches only the scripts that have already been woken.
        Engine.Broadcast("OnApplicationQuit");
    }

    /// <summary>STORAGE stands for the phone's storage.</summary>
    public static void Setup(string storage)
    {
        // With "storage", persistentDataPath becomes storage/Android/data/com.games.media/files
        // under the working directory, and PlayerPrefs keeps its file one folder up.
        storage = Path.GetFullPath(storage);
        Application.persistentDataPath = storage + "/Android/data/com.games.media/files";
        Directory.CreateDirectory(Application.persistentDataPath);
        Directory.CreateDirectory(storage + "/DCIM/Camera");
        // The keys are the indexes SceneManager.LoadScene receives. Engine.Frame calls the builder
        // for the pending index, so loading any index other than 0 to 4 throws there.
        Engine.SceneBuilders[0] = Loading;
        Engine.SceneBuilders[1] = StartMenu;
        Engine.SceneBuilders[2] = Film;
        Engine.SceneBuilders[3] = Photos;
        Engine.SceneBuilders[4] = Videos;
    }

    static void Command(string[] c)
    {
        // "wait S" runs S/0.02 frames, rounded, so "wait 1.5" runs 75. "gaze O F" sets the gaze
        // target and fraction, and "-" clears the target. "look Y" sets the yaw of the first
        // object named Head.
        switch (c[0])
        {
            case "wait": Engine.Run(float.Parse(c[1])); break;
            case "send": Find(c[1]).SendMessage(c[2]); break;
            case "click": Find(c[1]).GetComponent<Button>().onClick.Invoke(); break;
            case "gaze":
                GazeInputModule.gazeGameObject = c[1] == "-" ? null : Find(c[1]);
                GazeInputModule.gazeFraction = float.Parse(c[2]);
                break;
            // Setting eulerAngles sets the world rotation, so a Head under a turned parent still
            // ends facing Y degrees.
            case "look": Find("Head").transform.eulerAngles = new Vector3(0, float.Parse(c[1]), 0); break;
            case "pause": Engine.Broadcast("OnApplicationPause", true); break;
            case "resume": Engine.Broadcast("OnApplicationPause", false); break;
            case "show": Engine.Roots.ToList().ForEach(g => Show(g.transform, g.name)); break;
            // This only sets the flag; OnApplicationQuit is sent after Main's loop ends.
            case "quit": Application.Quit(); break;
            default: Console.WriteLine("? " + c[0]); break;
        }
    }

    /// <summary>
    /// Engine.Find matches the path's first part at any depth, so "Head" also reaches Focus/Head in
    /// Photos. A null result becomes an exception, which Command's handler prints.
    /// </summary>
    static GameObject Find(string path)
    {
        GameObject go = Engine.Find(path);
        if (go == null) throw new ArgumentException("no object " + path);
        return go;
    }

    /// <summary>
    /// Prints depth first, one line per active object, named by its path from its root. An inactive
    /// object stops the walk, so its children are not shown even when they are active themselves.
    /// </summary>
    static void Show(Transform t, string path)
    {
        if (!t.gameObject.activeSelf) return;
        string line = path;
        if (t.position.magnitude > 0) line += " at " + t.position;
        if (t.eulerAngles.y != 0) line += " yaw " + t.eulerAngles.y.ToString("0.#");
        Image image = t.GetComponent<Image>();
        if (image != null) line += " fill " + image.fillAmount + " sprite " + (image.sprite == null ? "-" : image.sprite.name) + " alpha " + image.color.a.ToString("0.##");
        Text text = t.GetComponent<Text>();
        if (text != null) line += " text \"" + text.text + "\"";
        Renderer renderer = t.GetComponent<Renderer>();
        if (renderer != null) line += " colour " + renderer.material.color.r.ToString("0.##") + "," + renderer.material.color.g.ToString("0.##") + "," + renderer.material.color.b.ToString("0.##");
        MediaPlayer player = t.GetComponent<MediaPlayer>();
        // GetCurrentTimeMs of 1500 prints as 1.5s. A player that is neither finished nor playing,
        // such as one paused or never opened, prints as stopped.
        if (player != null) line += " video " + player.m_VideoPath + " " + (player.Control.GetCurrentTimeMs() / 1000).ToString("0.##") + "s " + (player.Control.IsFinished() ? "finished" : player.Control.IsPlaying() ? "playing" : "stopped");
        Console.WriteLine(line);
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), path + "/" + t.GetChild(i).name);
    }

    /// <summary>Adds the script, lets preset set fields, then fills each empty public object field with an object named after it.</summary>
    static T Add<T>(GameObject go, Action<T> preset = null) where T : Component
    {
        // AddComponent does not wake the script, so every field filled below is in place before
        // its Awake runs on a later frame.
        T c = go.AddComponent<T>();
        // Preset runs before the filling, so any field it sets is no longer null and is kept
        // rather than replaced.
        if (preset != null) preset(c);
        // Only public instance fields that are still null get filled; strings, arrays and
        // value-type fields are left as they are.
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.GetValue(c) == null))
        {
            // Each new object is a root rather than a child of go, and is named after the field: a
            // field named image of type Image gets a new root "image" holding an Image.
            if (f.FieldType == typeof(GameObject)) f.SetValue(c, new GameObject(f.Name));
            else if (f.FieldType == typeof(Transform)) f.SetValue(c, new GameObject(f.Name).transform);
            else if (typeof(Component).IsAssignableFrom(f.FieldType)) f.SetValue(c, new GameObject(f.Name).AddComponent(f.FieldType));
        }
        return c;
    }

    /// <summary>The descendant at the path, made where missing.</summary>
    static GameObject Child(GameObject parent, string path)
    {
        // Child(UI2, "Plan/Image") makes Plan and then Image under it. A later "Plan/Text" finds
        // that same Plan and adds only Text.
        foreach (string name in path.Split('/'))
        {
            Transform t = parent.transform.FindChild(name);
            if (t == null)
            {
                t = new GameObject(name).transform;
                t.SetParent(parent.transform);
            }
            parent = t.gameObject;
        }
        return parent;
    }

    /// <summary>
    /// Add fills _MediaPlayer with a new root holding a MediaPlayer. A null name leaves the player
    /// unopened and not auto-started.
    /// </summary>
    static void Movies(string autoStart)
    {
        MediaPlayer player = Add<MovieManager>(new GameObject("MovieManager"))._MediaPlayer;
        player.m_VideoPath = autoStart;
        player.m_AutoStart = autoStart != null;
    }

    static void Loading()
    {
        GameObject umeng = new GameObject("UmengManager");
        umeng.AddComponent<UmengManager>();
        umeng.AddComponent<Example>();
        RotateLoding menu = Add<RotateLoding>(new GameObject("RotateLoding"));
        GameObject panel = new GameObject("c");
        menu.image.transform.SetParent(panel.transform);
        menu.jindutiao1.transform.SetParent(panel.transform);
        menu.ui1.SetActive(false);
        menu.ui2.SetActive(false);
        menu.ui3.SetActive(false);
        GameObject loader = new GameObject("Loader");
        loader.AddComponent<Fit>();
        // The preset hands Test the objects made above, so Add creates nothing for those three
        // fields. Its show field still gets a new object, which is then hidden.
        Add<Test>(loader, t => { t.c = panel; t.c2 = menu.ui1; t.image = menu.jindutiao1; }).show.SetActive(false);
        Movies("0.mp4");
        new GameObject("Piantou").AddComponent<Piantou>();
    }

    static void StartMenu()
    {
        Movies("0-1.mp4");
        GameObject head = new GameObject("Head");
        // Set in the preset, so this Head is used instead of a new object named after the field.
        StartMenu menu = Add<StartMenu>(new GameObject("StartMenu"), m => m.MojingTransform = head.transform);
        // MainUI is hidden below, so StartUI, though active itself, stays inactive in the
        // hierarchy until MainUI is shown.
        foreach (GameObject panel in new[] { menu.UI1, menu.UI2, menu.StartUI, menu.SelectUI }) panel.transform.SetParent(menu.MainUI.transform);
        Child(menu.UI2, "Plan/Image").AddComponent<Image>();
        Child(menu.UI2, "Plan/Text").AddComponent<Text>();
        Child(menu.MainUI, "About/Back/Image");
        Child(menu.MainUI, "About").SetActive(false);
        foreach (GameObject hidden in new[] { menu.UI1, menu.UI2, menu.SelectUI, menu.MainUI, menu.GazeImage }) hidden.SetActive(false);
        menu.GazeImage.AddComponent<Image>();
        Add<GazeFuse>(menu.GazeImage);
    }

    static void Film()
    {
        Movies(null);
        GameObject head = new GameObject("Head");
        Add<MainMenu>(new GameObject("MainMenu"), m => m.MojingTrans = head.transform);
        // While hidden, the player object made for CurveMediaPlayer is not woken until something
        // activates it.
        Add<Movie2D>(new GameObject("Bubble")).CurveMediaPlayer.gameObject.SetActive(false);
        GameObject cube = new GameObject("Cube");
        cube.AddComponent<Renderer>();
        cube.AddComponent<CubeListener>();
    }

    static void Photos()
    {
        GameObject focus = new GameObject("Focus");
        Child(focus, "Head");
        Add<suiji>(new GameObject("suiji"), s =>
        {
            s.a = focus;
            s.tupian = new GameObject[36];
            for (int i = 0; i < 36; i++)
            {
                s.tupian[i] = new GameObject("Photo" + i);
                s.tupian[i].AddComponent<Image>();
                // This places 36 photos at 10-degree steps on a circle of radius 6, with heights
                // cycling -1, 0, 1. Photo9 has angle π/2 and goes to (6, -1, about 0).
                s.tupian[i].transform.position = new Vector3((float)Math.Sin(i * Math.PI / 18) * 6, i % 3 - 1, (float)Math.Cos(i * Math.PI / 18) * 6);
            }
        });
        Add<YearGallery>(new GameObject("YearGallery"), g =>
        {
            g.UIs = new GameObject[4];
            for (int p = 0; p < 4; p++)
            {
                g.UIs[p] = new GameObject("Page" + p);
                // There are four pages of four slots. Slots 0 and 1 each hold an image named h,
                // and slots 2 and 3 one named s, all fully transparent.
                for (int s = 0; s < 4; s++) Child(g.UIs[p], "Slot" + s + "/" + (s < 2 ? "h" : "s")).AddComponent<Image>().color = new Color(1, 1, 1, 0);
                g.UIs[p].SetActive(false);
            }
        }).quitBtn.SetActive(false);
        new GameObject("ComparisonInfo").AddComponent<ComparisonInfo>();
    }

    static void Videos()
    {
        Add<MovieLoadForAndroid>(new GameObject("MovieLoadForAndroid"));
        GameObject list = new GameObject("MyMovieList");
        // MyMovieList's Awake, on the next frame, renames these buttons after the listed files or
        // to an empty name, so from then on Button0 to Button5 cannot be found.
        list.AddComponent<MyMovieList>();
        for (int i = 0; i < 6; i++)
        {
            GameObject button = Child(list, "Button" + i);
            button.AddComponent<Button>();
            button.AddComponent<BtnClick>();
        }
    }
}
