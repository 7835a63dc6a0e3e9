using UnityEngine;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Lists the camera folder's videos and names the child buttons after them, in order.
/// </summary>
public class MyMovieList : MonoBehaviour
{
    public static MyMovieList _instance;
    public List<string> list = new List<string>();

    void Awake()
    {
        _instance = this;
        // Also sets FilesManager.Pictures, which BtnClick reads.
        string[] files = FilesManager.GetDefaultFiles();
        for (int i = 0; i < files.Length; i++)
        {
            list.Add(Path.GetFileName(files[i]));
        }
        // Spare buttons get an empty name, and an unnamed button does nothing.
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).name = i < list.Count ? list[i] : string.Empty;
        }
    }
}
