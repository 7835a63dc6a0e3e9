/*
 * Plays the loaded photos as a looping slideshow filtered by year. Start splits Test.instance's H
 * and W sprites into 2015, 2016 and 2017 lists by the text after the last '@' in each name, and
 * drops other years. A year button, or jAll, points temList and temList2 at the chosen lists and
 * calls PlayTween. PlayTween activates the next page, fills its slots, waits time seconds, then
 * fades and slides the page out and calls itself again a second later. Quite only sets isOff,
 * which stops the cycle at the next PlayTween and brings the menu back through QuiteEnd.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections;
using System;

public class YearGallery : MonoBehaviour
{
	public GameObject btnList;
	/// <summary>
	/// pageIndex wraps at 4, so only UIs[0] to UIs[3] are ever activated.
	/// </summary>
	public GameObject[] UIs;
	/// <summary>
	/// Seconds a filled page stays before PlayEnd starts.
	/// </summary>
	public float time =3f;
	public bool isOff;
	public List<Sprite> list2017 = new List<Sprite>();
	public List<Sprite> list2016 = new List<Sprite>();
	public List<Sprite> list2015 = new List<Sprite>();

	/// <summary>
	/// The h lists hold wider-than-tall photos from Test.H; the s lists hold the rest from Test.W.
	/// </summary>
	public List<Sprite> list2017h = new List<Sprite>();
	public List<Sprite> list2016h = new List<Sprite>();
	public List<Sprite> list2015h = new List<Sprite>();

	public List<Sprite> list2017s = new List<Sprite>();
	public List<Sprite> list2016s = new List<Sprite>();
	public List<Sprite> list2015s = new List<Sprite>();
	
	private GameObject currectGo;
	/// <summary>
	/// Sprites for slots whose image is named "h", or for every slot when isAll is set.
	/// </summary>
	private List<Sprite> temList;
	/// <summary>
	/// Sprites for slots whose image is named "s".
	/// </summary>
	private List<Sprite> temList2;

	public GameObject quitBtn;
	public GameObject Gallery1;

	/// <summary>
	/// pageIndex starts at 0 and PlayTween raises it first, so the first page shown is UIs[1].
	/// hIndex and sIndex carry over between pages, so each page continues where the last one
	/// stopped.
	/// </summary>
	int pageIndex = 0,hIndex=0,sIndex=0;

	bool isAll;
	int allIndex = 0;
    private void Start()
    {
		 
		for (int i = 0; i < Test.instance.H.Count; i++)
		{
			string strName = Test.instance.H[i].name.Substring(Test.instance.H[i].name.LastIndexOf("@") + 1);
			if (strName == "2017")
			{
			
				list2017h.Add(Test.instance.H[i]);
				
			}
			else if (strName == "2016")
			{
				
				list2016h.Add(Test.instance.H[i]);
			}
			else if (strName == "2015")
			{
			
				list2015h.Add(Test.instance.H[i]);
			}
		}

		for (int i = 0; i < Test.instance.W.Count; i++)
		{
			string strName = Test.instance.W[i].name.Substring(Test.instance.W[i].name.LastIndexOf("@") + 1);
			if (strName == "2017")
			{
				list2017s.Add(Test.instance.W[i]);

			}
			else if (strName == "2016")
			{
				list2016s.Add(Test.instance.W[i]);
			}
			else if (strName == "2015")
			{
				list2015s.Add(Test.instance.W[i]);
			}
		}
		Debug.Log(list2017s.Count);
		Debug.Log(list2017h.Count);
	}
    public void PlayTween()
	{
		suiji.instance.isOpen = false;
		pageIndex++;
		// For example, pageIndex 3 becomes 4 and wraps to 0.
		if (pageIndex >=4)
		{
			pageIndex = 0;
		}
		for (int j = 0; j < UIs.Length; j++)
		{
			if (j == pageIndex)
			{
				UIs[j].SetActive(true);
			}
			else
			{
				UIs[j].SetActive(false);
			}
		}
		// After a quit, the new page is still activated but is not filled or moved.
		if (isOff) return;
		StartCoroutine(PlayTween(UIs[pageIndex]));
	}
	public IEnumerator PlayTween(GameObject go)
	{
		currectGo = go;
		if (isAll)
		{
			PlayStart2();
		}
		else
		{
			PlayStart();
		}
		yield return new WaitForSeconds(time);
		PlayEnd();
	}
	public void PlayEnd()
	{
		// Fades each slot's image out over 1 s while the page slides.
		for (int i = 0; i < currectGo.transform.GetChildCount(); i++)
		{
			currectGo.transform.GetChild(i).GetChild(0).GetComponent<Image>().DOFade(0, 1f);
		}

		// The 1 s slide lines up with the 1 s wait in PlayNextPage. The menu comes back only after
		// the slide completes.
		currectGo.transform.DOMoveX(2.5f, 1f).OnComplete(() => {
			if (isOff)
			{
				StartCoroutine(QuiteEnd());
			}
		});
		StartCoroutine(PlayNextPage());
		
	}
	public IEnumerator PlayNextPage()
	{
		yield return new WaitForSeconds(1f);
		
		PlayTween();
	}
	public void PlayStart()
	{
		
		// Each page starts at x 4.35, so PlayEnd's slide to 2.5 moves it 1.85 units left.
		currectGo.transform.position = new Vector3(4.35f, 0, 0.1f);
		for (int i = 0; i < currectGo.transform.GetChildCount(); i++)
		{
			if (currectGo.transform.GetChild(i).GetChild(0).name =="h" )
			{
				// An empty list stops filling at this slot and leaves the later slots as they
				// were.
				if (temList.Count == 0) return;
				currectGo.transform.GetChild(i).GetChild(0).GetComponent<Image>().sprite = temList[hIndex];
				Debug.Log(temList[hIndex].name);
				currectGo.transform.GetChild(i).GetChild(0).GetComponent<Image>().DOFade(1, 1f);
			}
			else if (currectGo.transform.GetChild(i).GetChild(0).name == "s")
			{
				if (temList2.Count == 0) return;
				currectGo.transform.GetChild(i).GetChild(0).GetComponent<Image>().sprite = temList2[sIndex];
				currectGo.transform.GetChild(i).GetChild(0).GetComponent<Image>().DOFade(1, 1f);
				
			}
			// Both indices advance on every slot whatever its kind and wrap separately. With three
			// h sprites, slots 0 to 3 map to indices 0, 1, 2, 0, but only h slots use them.
			hIndex++;
			sIndex++;
			if (sIndex >= temList2.Count)
			{
				sIndex = 0;
			}
			if (hIndex >= temList.Count)
			{
				hIndex = 0;
			}
		}
	}
	/// <summary>
	/// Fills every slot in order from temList, ignoring slot names, with allIndex carrying over
	/// between pages.
	/// </summary>
	public void PlayStart2()
	{
		
		currectGo.transform.position = new Vector3(4.35f, 0f, 0.1f);
		// No loaded sprites leaves the page's images as they are.
		if (temList.Count == 0) return;
		for (int i = 0; i < currectGo.transform.GetChildCount(); i++)
		{
			
			currectGo.transform.GetChild(i).GetChild(0).GetComponent<Image>().sprite = temList[allIndex];
			currectGo.transform.GetChild(i).GetChild(0).GetComponent<Image>().DOFade(1, 1f);
		
			allIndex++;
			if (allIndex >= temList.Count)
			{
				allIndex = 0;
			}
		}
	}
	public void j2015()
	{
		// The button does nothing unless the year has sprites of both shapes.
		if (list2015s.Count == 0 || list2015h.Count == 0)
		{
			return;
		}
		isOff = false;
		Gallery1.SetActive(false);
		quitBtn.SetActive(true);
		btnList.SetActive(false);
		// Indices restart so the year's slideshow begins at its first sprites; pageIndex is not
		// reset, so paging continues from the last page.
		hIndex = 0;
		sIndex = 0;
		isAll = false;
		temList = list2015h;
		temList2 = list2015s;
		PlayTween();
	}
	public void j2016()
	{
		if (list2016s.Count == 0 || list2016h.Count == 0)
		{
			return;
		}
		isOff = false;
		Gallery1.SetActive(false);
		quitBtn.SetActive(true);
		btnList.SetActive(false);
		hIndex = 0;
		sIndex = 0;
		isAll = false;
		temList = list2016h;
		temList2 = list2016s;
		PlayTween();
	}
	public void j2017()
	{
		isOff = false;
		Gallery1.SetActive(false);
		quitBtn.SetActive(true);
		btnList.SetActive(false);
		hIndex = 0;
		sIndex = 0;
		isAll = false;
		// If a 2017 list is empty, PlayStart returns at the first slot of that kind and leaves the
		// page partly filled.
		temList = list2017h;
		temList2 = list2017s;
		PlayTween();
	}
	public void jAll()
	{
		isOff = false;
		Gallery1.SetActive(false);
		quitBtn.SetActive(true);
		btnList.SetActive(false);
		hIndex = 0;
		sIndex = 0;
		allIndex = 0;
		isAll = true;
		// Uses every loaded sprite in load order, ignoring year and shape. allIndex restarts at
		// the first one.
		temList = Test.instance.tupian2;
		PlayTween();
	}
	public void Quite()
	{
		quitBtn.SetActive(false);
		// Playback runs to the end of the current cycle; both PlayTween and the slide's OnComplete
		// read this flag.
		isOff = true;
		
		 

	}
	IEnumerator QuiteEnd()
	{
		// The slide ends about 1 s after PlayEnd, so this wait ends after PlayNextPage's call to
		// PlayTween. The menu and isOpen = true therefore come last.
		yield return new WaitForSeconds(1f);
		Gallery1.SetActive(true);
		suiji.instance.isOpen = true;
		btnList.SetActive(true);
	}
}
