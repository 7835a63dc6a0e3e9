/*
 * Resolves device folders from Unity's persistent data path and lists .mp4 videos or subfolder
 * names in them. Pictures is set only by GetDefaultFiles or GetDefaultPath and is read by
 * GetSDFileName, so one of those must run first. oldFilesPath is a cursor shared by two methods:
 * GetChildPath moves it down one folder per call, and GetNowFiles lists the videos in the folder
 * it points to.
 */
using UnityEngine;
using System.IO;
using System.Linq;
using System.Collections.Generic;

public static class FilesManager
{
    static string oldFilesPath;
    public static string Pictures;
    public static string[] GetDefaultFiles()
    {
       DirectoryInfo  InDirextoryInfo=Directory.GetParent(Application.persistentDataPath);
        // Example: if persistentDataPath is /a/b/c/d/files, GetParent gives /a/b/c/d, three more
        // Parent steps give /a, and Pictures becomes /a/DCIM/Camera.
        Pictures = InDirextoryInfo.Parent.Parent.Parent.FullName + "/DCIM/Camera";
       string[] pictures = Directory.GetFiles(@Pictures, "*.mp4");
        return pictures;
    }

    public static string GetDefaultPath()
    {
        DirectoryInfo InDirextoryInfo = Directory.GetParent(Application.persistentDataPath);
        Pictures = InDirextoryInfo.Parent.Parent.Parent.FullName + "/DCIM/Camera";
        return Pictures;
    }

    public static string GetPcRootPath()
    {
        DirectoryInfo InDirextoryInfo = Directory.GetParent(Application.persistentDataPath);
        // Unlike the other roots, this one stops at the direct parent and keeps a trailing slash,
        // so a name can be appended directly.
        string root = InDirextoryInfo.FullName + "/";
        return root;
    }

    public static string GetRootPath()
    {
        DirectoryInfo InDirextoryInfo = Directory.GetParent(Application.persistentDataPath);
        string root = InDirextoryInfo.Parent.Parent.Parent.FullName;
        return root;
    }

    /// <summary>
    /// Returns subfolder names only, not full paths. With isStart the cursor is reset to
    /// ParentPath; otherwise ParentPath is treated as a child name and appended. Calls must
    /// therefore go one folder deeper at a time, starting from an isStart call.
    /// </summary>
    public static List<string> GetChildPath(string ParentPath,bool isStart=false)
    {
        if (isStart)
        {
            oldFilesPath = ParentPath;
            DirectoryInfo InDirextoryInfo = new DirectoryInfo(ParentPath);
            DirectoryInfo[] InfoArr = InDirextoryInfo.GetDirectories();
            List<string> resList = new List<string>();
            for (int i = 0; i < InfoArr.Length; i++)
            {
                resList.Add(InfoArr[i].Name);
            }
            return resList;
        }
        else
        {
            oldFilesPath = (oldFilesPath + "/" + ParentPath);
            DirectoryInfo InDirextoryInfo = new DirectoryInfo(oldFilesPath);
            DirectoryInfo[] InfoArr = InDirextoryInfo.GetDirectories();
            List<string> resList = new List<string>();
            for (int i = 0; i < InfoArr.Length; i++)
            {
                resList.Add(InfoArr[i].Name);
            }
            return resList;
        }
    }

    public static List<string> GetFileName(string path = null)//获取默认相册路径
    {
        if (path != null)
        {

        }
        else
        {
            DirectoryInfo InDirextoryInfo = Directory.GetParent(Application.persistentDataPath);
            string Persistentroot = InDirextoryInfo.Parent.Parent.Parent.FullName + "/DCIM/Camera";
            DirectoryInfo dir = new DirectoryInfo(Persistentroot);
            FileInfo[] fileinfo = dir.GetFiles();
            if (fileinfo.Length == 0 || fileinfo == null)
            {
                return new List<string>();
            }
            List<string> resList = new List<string>();
            for (int i = 0; i < fileinfo.Length; i++)
            {
                // Contains matches .mp4 anywhere in the file name, so clip.mp4.tmp also counts.
                // Full paths are returned, not bare names.
                if (fileinfo[i].Name.Contains(".mp4"))
                {
                    resList.Add(fileinfo[i].FullName);
                }
            }
            return resList;
        }
        return null;

    }
    public static List<string> GetSDFileName(string path = null)
    {
        if (path != null)
        { 
        }
        else
        {
            // Lists the folder last stored in Pictures instead of recomputing it from the data
            // path.
            DirectoryInfo dir = new DirectoryInfo(Pictures);
            FileInfo[] fileinfo = dir.GetFiles();
            if (fileinfo.Length == 0 || fileinfo == null)
            {
                return new List<string>();
            }
            List<string> resList = new List<string>();
            for (int i = 0; i < fileinfo.Length; i++)
            {
                if (fileinfo[i].Name.Contains(".mp4"))
                {
                    resList.Add(fileinfo[i].FullName);
                }
            }
            return resList;
        }
        return null;
    }

    public static string[] GetNowFiles()
    {
        // The trailing slash makes GetParent return the cursor folder itself, so this lists the
        // .mp4 files in the folder GetChildPath last reached.
        DirectoryInfo InDirextoryInfo = Directory.GetParent(oldFilesPath+"/");
        string Persistentroot = InDirextoryInfo.FullName;
        string[] pictures = Directory.GetFiles(@Persistentroot, "*.mp4");
        return pictures;
    }
}
