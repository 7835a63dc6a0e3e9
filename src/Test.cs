/*
 * Loads up to 200 camera photos into sprites at startup and sorts them into wider-than-tall (H)
 * and other (W) lists, which YearGallery reads through the static instance. Awake chooses between
 * two coroutines. FirstLoad reads the .jpg files, packs each into its own atlas texture, saves its
 * size and atlas rect in PlayerPrefs under index-based keys, and writes a .png copy to
 * persistentDataPath. LastLoad reads those .png copies back and rebuilds the sprites from the
 * saved keys. Both yield between photos, advance the fill bar, and end by hiding c and showing c2.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class Test : MonoBehaviour
{
    public Texture2D[] PictureAtlas;//存储图集所用的数组
    public Texture2D[] PictureHuancun;//存储中转图集所用的数组
    public string[] dirs;//获取已拍照片的name
    public Image[] tupian;//存储图片的数组
    public string PicturesPath;
    public Rect[] point;//存储图片在图集中位置的数组
    public Text text;
    public GameObject show;
    public string[] Shahe;
    /// <summary>
    /// Number of photos the chosen load will process; the fill bar divides by it.
    /// </summary>
    public int CurrentIndex;
    public static Test instance;

    public Image image;
    public GameObject c, c2,c3;

    /// <summary>
    /// Photos finished so far by either load coroutine.
    /// </summary>
    private int loding;

    /// <summary>
    /// Every loaded sprite in load order. FirstLoad reads tupian2[i] as the sprite it has just
    /// added, which holds because the list starts empty and gains one sprite per i.
    /// </summary>
    public List<Sprite> tupian2 = new List<Sprite>();

    /// <summary>
    /// Sprites whose saved width is greater than their height.
    /// </summary>
    public List<Sprite> H = new List<Sprite>();
    /// <summary>
    /// Sprites whose saved width is at most their height, square ones included.
    /// </summary>
    public List<Sprite> W = new List<Sprite>();
    private void Awake()

    {
        // Survives scene loads, so instance and its lists stay reachable for other scripts.
        DontDestroyOnLoad(this.gameObject);
        GameConst.isphone = false;
        GameConst.isJi = false;
        instance = this;
        PictureAtlas = new Texture2D[200];
        PictureHuancun = new Texture2D[200];
		Shahe = Directory.GetFiles(Application.persistentDataPath, "*.png");
		// Both lists by name, so the cache's files come in the photos' order that the PlayerPrefs
		// keys follow.
		System.Array.Sort(Shahe, System.StringComparer.Ordinal);
		DirectoryInfo directory = Directory.GetParent(Application.persistentDataPath);
		// Climbs four directory levels above persistentDataPath and looks in DCIM/Camera there.
		PicturesPath = directory.Parent.Parent.Parent.FullName + "/DCIM/Camera";
		dirs = Directory.GetFiles(PicturesPath, "*.jpg");
		System.Array.Sort(dirs, System.StringComparer.Ordinal);
		// Reuses the cache when it holds as many .png files as there are photos, or more than 200,
		// reading at most 200 to fit the arrays. Otherwise it rebuilds, capped at 200 too. For
		// example, 300 photos and 10 cached files gives FirstLoad(200).
		if (Shahe.Length > 200 || Shahe.Length == dirs.Length)
		{
			CurrentIndex = System.Math.Min(Shahe.Length, 200);
			StartCoroutine(LastLoad(CurrentIndex));
		}
		else  if (dirs.Length<200)
		{
			CurrentIndex = dirs.Length;
			StartCoroutine(FirstLoad(dirs.Length));
		}
		else
		{
			CurrentIndex = 200;
			StartCoroutine(FirstLoad(200));
		}
	 
	}
	IEnumerator FirstLoad(int length)
    {
		
		// Every cached .png in persistentDataPath is deleted before rebuilding.
		for (int k = 0; k < Shahe.Length; k++)
        {
            File.Delete(Shahe[k]);
        }

		for (int i = 0; i < length; i++)
		{
			if (dirs.Length > i)
			{
				FileStream files = new FileStream(dirs[i], FileMode.Open, FileAccess.Read);
				FileInfo file = new FileInfo(dirs[i]);
				// The year is the third '/'-separated field of the date in the invariant culture's
				// format, whatever the phone's culture. For example, "03/14/2016 10:00:00" gives "2016".
				string[] time = file.LastWriteTime.ToString(System.Globalization.CultureInfo.InvariantCulture).Split(' ');
				string[] year = time[0].Split('/');


				// Split on '/' so the last element is the photo's file name, which names the cache
				// file.
				string[] name = dirs[i].Split('/');
				files.Seek(0, SeekOrigin.Begin);
				byte[] bytes = new byte[files.Length];
				files.Read(bytes, 0, (int)files.Length);
				//关闭文件流
				files.Close();
				files.Dispose();
				files = null;

				int width = 512;
				int height = 512;
				// The 512 by 512 sizes are only initial. LoadImage resizes the texture to the
				// decoded photo, so the WW and HH keys hold the photo's real size.
				PictureHuancun[i] = new Texture2D(width, height, TextureFormat.RGB24, false,true);
				PictureAtlas[i] = new Texture2D(width, height, TextureFormat.ARGB32, false, true);
				PictureHuancun[i].LoadImage(bytes);
				PlayerPrefs.SetFloat(i + "WW", PictureHuancun[i].width);
				PlayerPrefs.SetFloat(i + "HH", PictureHuancun[i].height);
		
				// Packs the PictureHuancun array into this photo's atlas with no padding and at
				// most 512 pixels per side, returning rects as fractions of the atlas; only slot i
				// is read.
				point = PictureAtlas[i].PackTextures(PictureHuancun, 0, width,false);
				Destroy(PictureHuancun[i]);
				PlayerPrefs.SetFloat(i + "X", point[i].x);
				PlayerPrefs.SetFloat(i + "Y", point[i].y);
				PlayerPrefs.SetFloat(i + "W", point[i].width);
				PlayerPrefs.SetFloat(i + "H", point[i].height);
				// Frees the destroyed texture and collects garbage after each photo, then the wait
				// lets a frame pass so the fill bar can redraw.
				Resources.UnloadUnusedAssets();
				System.GC.Collect();
				yield return new WaitForSeconds(0.05f);
				// Atlas fractions are scaled by 512 into pixels; for example, a rect of (0, 0, 1,
				// 0.75) becomes 512 by 384 pixels at the origin.
				Sprite sprite = Sprite.Create(PictureAtlas[i], new Rect(width * point[i].x, width * point[i].y, width * point[i].width, width * point[i].height), new Vector2(0.5f, 0.5f));
				// The name ends in @ and the year, which YearGallery splits off to group sprites
				// by year.
				sprite.name = i + "@" + year[2];
				tupian2.Add(sprite);
				// Shows the year followed by the index; for example, 2016 and 3 give "20163".
				string strName = tupian2[i].name.Substring(tupian2[i].name.LastIndexOf("@") + 1) + i;
				text.text = strName;
				byte[] shuju = sprite.texture.EncodeToPNG();
				if (PlayerPrefs.GetFloat(i + "WW") > PlayerPrefs.GetFloat(i + "HH"))
				{
					H.Add(sprite);
				}
				else
				{
					W.Add(sprite);
				}
				File.WriteAllBytes(Application.persistentDataPath + "/" + name[name.Length - 1] + "@" + year[2] + ".png", shuju);
				loding++;
				// For example, 50 photos done out of 200 gives a fill of 0.25.
				image.fillAmount = (float)loding / CurrentIndex;
			}
		}
		c.SetActive(false);
		c2.SetActive(true);
	}
	/// <summary>
	/// Rebuilds the first lengh sprites from the sorted cache files, taking each sprite's rect and
	/// shape from the PlayerPrefs keys FirstLoad saved under the same index.
	/// </summary>
	IEnumerator LastLoad(int lengh)
	{
		
		
		for (int i = 0; i < lengh; i++)
		{
			FileStream files = new FileStream(Shahe[i], FileMode.Open, FileAccess.Read);
			files.Seek(0, SeekOrigin.Begin);
			string currect = files.Name;
			string strName = currect.Substring(currect.LastIndexOf("/")+1);
			string strPath = strName.Substring(0, strName.LastIndexOf("."));
		
			byte[] bytes = new byte[files.Length];
			files.Read(bytes, 0, (int)files.Length);
			//关闭文件流
			files.Close();
			files.Dispose();
			files = null;

			int width = 512;
			int height = 512;
			text.text = Shahe[i];
			PictureHuancun[i] = new Texture2D(width, height, TextureFormat.RGB24, false,true);
			PictureAtlas[i] = new Texture2D(width, height, TextureFormat.ARGB32, false,true);
			PictureHuancun[i].LoadImage(bytes);
			// The returned rects are ignored; the sprite rect comes from the saved X, Y, W and H
			// keys instead.
			PictureAtlas[i].PackTextures(PictureHuancun, 0, width,false);
			
			Destroy(PictureHuancun[i]);
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
		
			yield return new WaitForSeconds(0.05f);
			Sprite sprite = Sprite.Create(PictureAtlas[i], new Rect(width* PlayerPrefs.GetFloat(i + "X"), width * PlayerPrefs.GetFloat(i + "Y"), width * PlayerPrefs.GetFloat(i + "W"), width * PlayerPrefs.GetFloat(i + "H")), new Vector2(0.5f, 0.5f));
			sprite.name = strPath;
			tupian2.Add(sprite);
			
			// Shape comes from the original photo's saved size, not from the cached image.
			if (PlayerPrefs.GetFloat(i + "WW") > PlayerPrefs.GetFloat(i + "HH"))
			{
			
				H.Add(sprite);
			}
			else
			{
				W.Add(sprite);
			}
			loding++;
			image.fillAmount = (float)loding / CurrentIndex;
		}
		c.SetActive(false);
		c2.SetActive(true);
	}

	/// <summary>
	/// Hides c3 at once and activates show 0.1 s later through shows.
	/// </summary>
	public void Show()
	{
        Debug.Log(H.Count+"---------"+tupian2.Count);
		StartCoroutine(shows());
        c3.SetActive(false);
	}

	IEnumerator shows()
	{
		
		yield return new WaitForSeconds(.1f);
		show.SetActive(true);
	}

}
