/*
 * Drives the start scene: an intro movie, then the main menu with panels for the course, the
 * collection, game selection and a scrolling about page. GameConst.isPlaying is set after the
 * intro ends, so returning to this scene skips straight to movie 0-2 and the main menu. The game
 * buttons load other scenes, and the collection panel shows the sum of 44 GameConst lock values as
 * progress.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class StartMenu : MonoBehaviour
{
    public GameObject GazeImage;
    public GameObject UI1, UI2;
    public GameObject StartUI;
    public GameObject MainUI;//动画播放
    public GameObject SelectUI;
    public MovieState moviestate;
    public Transform MovieTransform;
    public Transform MojingTransform;
    /// <summary>
    /// Holds the current about-page scroll tween so that CloseUI can stop it.
    /// </summary>
    private Tweener tween;
    /// <summary>
    /// Uses the same headset setup as Fit, done in Awake so it is in place before any Start runs.
    /// </summary>
    void Awake()
    {
        if (GameConst.isJi)
        {
            MojingVRHead.Instance.GlassesType = MojingVRHead.GlassesTypes.MojingIV;
        }
        else
        {
            MojingVRHead.Instance.GlassesType = MojingVRHead.GlassesTypes.MojingII;
        }

        if (GameConst.isphone)
        {
            MojingVRHead.Instance.VRModeEnabled = false;
        }
    }

    // Use this for initialization
    void Start()
    {
        // On the first visit the state is Movie01, so the next movie end runs the intro branch of
        // MovieEnd. On later visits 0-2 plays at once with the main menu shown.
        if (!GameConst.isPlaying)
        {
            moviestate = MovieState.Movie01;
            GameConst.MovieBj = true;
        }
        else
        {
            ResetVRTransform();
            MovieManager._instance.PlayMovie("0-2", false);
            MainUI.SetActive(true);
        }
    }

    private void ResetVRTransform()
    {
        // Keeps only the head's yaw, so the movie faces the viewer's heading while staying level.
        MovieTransform.eulerAngles = new Vector3(0, MojingTransform.eulerAngles.y, 0);
    }

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable stops a disabled or destroyed menu from
        // receiving the static end event.
        MovieManager.OnMovieEnd += MovieEnd;
    }

    void OnDisable()
    {
        MovieManager.OnMovieEnd -= MovieEnd;
    }

    void MovieEnd()//视频结束执行此项
    {
        GameConst.MovieBj = false;
        // In this class moviestate changes only in Start, so after the intro every further end
        // event also takes this branch and plays 0-2 again.
        if (moviestate == MovieState.Movie01)
        {
            ResetVRTransform();
            GazeImage.SetActive(true);
            MainUI.SetActive(true);
            MovieManager._instance.PlayMovie("0-2", false);
            // Makes the next Start of this scene skip the intro.
            GameConst.isPlaying = true;
        }
    }

    void LateUpdate()
    {

    }

    public void StartGame()
    {
        SelectUI.gameObject.SetActive(true);
        StartUI.SetActive(false);
    }

    public void PlayingGame1()
    {
        ScenesManagers.CreateInstance().LoadScene(2,false);
    }

    public void PlayingGame2()
    {
        ScenesManagers.CreateInstance().LoadScene(4, false);
    }

    public void PlayingGame3()
    {
        ScenesManagers.CreateInstance().LoadScene(3, false);
    }

    public void CollectionGame()
    {
        UI2.SetActive(true);
        StartUI.SetActive(false);
        // Refreshes on every open, so the panel reflects the current lock values.
        ChangCollectionNumber(); 
    }

    private void ChangCollectionNumber()
    { 
        // The fill is the sum as a fraction of 44. Example: a sum of 4 gives a fill of 4/44 ≈ 0.09
        // and text (int)(100f/44*4) = (int)9.09 = 9%. LoadCollection sums and logs on every call,
        // up to three times here.
        UI2.transform.FindChild("Plan/Image").GetComponent<Image>().fillAmount = 0;
        if (LoadCollection() != 0)
        {
            UI2.transform.FindChild("Plan/Image").GetComponent<Image>().fillAmount = LoadCollection() / 44f;
        }
        UI2.transform.FindChild("Plan/Text").GetComponent<Text>().text = ((int)(100f / 44 * LoadCollection()))+"%";
    }

    private float LoadCollection()
    { 
        // Adds the 44 lock values as floats. If each is 0 or 1, as Min and Max leave them, the sum
        // counts how many are at 1, from 0 to 44.
        float number= GameConst.LockNumber1 + GameConst.LockNumber2 + GameConst.LockNumber3 + GameConst.LockNumber4 + 
        GameConst.LockNumber5 + GameConst.LockNumber6 + GameConst.LockNumber7 + GameConst.LockNumber8 +
        GameConst.LockNumber9 + GameConst.LockNumber10 + GameConst.LockNumber11 + GameConst.LockNumber12 +
        GameConst.LockNumber13 + GameConst.LockNumber14 + GameConst.LockNumber15 + GameConst.LockNumber16 +
        GameConst.LockNumber17 + GameConst.LockNumber18 + GameConst.LockNumber19 + GameConst.LockNumber20 +
        GameConst.LockNumber21 + GameConst.LockNumber22 + GameConst.LockNumber23 + GameConst.LockNumber24 +
        GameConst.LockNumber25 + GameConst.LockNumber26 + GameConst.LockNumber27 + GameConst.LockNumber28 +
        GameConst.LockNumber29 + GameConst.LockNumber30 + GameConst.LockNumber31 + GameConst.LockNumber32 +
        GameConst.LockNumber33 + GameConst.LockNumber34 + GameConst.LockNumber35 + GameConst.LockNumber36 +
        GameConst.LockNumber37 + GameConst.LockNumber38 + GameConst.LockNumber39 + GameConst.LockNumber40 +
        GameConst.LockNumber41 + GameConst.LockNumber42 + GameConst.LockNumber43 + GameConst.LockNumber44;
        Debug.Log(number);
        return number;
    }

    private void Min()
    { 
        // Sets every lock value to 0, so the collection panel shows an empty bar and 0%.
        float min = 0;
        GameConst.LockNumber44 = min;
        GameConst.LockNumber43 = min;
        GameConst.LockNumber42 = min;
        GameConst.LockNumber41 = min;
        GameConst.LockNumber40 = min;
        GameConst.LockNumber39 = min;
        GameConst.LockNumber38 = min;
        GameConst.LockNumber37 = min;
        GameConst.LockNumber36 = min;
        GameConst.LockNumber35 = min;
        GameConst.LockNumber34 = min;
        GameConst.LockNumber33 = min;
        GameConst.LockNumber32 = min;
        GameConst.LockNumber31 = min;
        GameConst.LockNumber30 = min;
        GameConst.LockNumber29 = min;
        GameConst.LockNumber28 = min;
        GameConst.LockNumber27 = min;
        GameConst.LockNumber26 = min;
        GameConst.LockNumber25 = min;
        GameConst.LockNumber24 = min;
        GameConst.LockNumber23 = min;
        GameConst.LockNumber22 = min;
        GameConst.LockNumber21 = min;
        GameConst.LockNumber20 = min;
        GameConst.LockNumber19 = min;
        GameConst.LockNumber18 = min;
        GameConst.LockNumber17 = min;
        GameConst.LockNumber16 = min;
        GameConst.LockNumber15 = min;
        GameConst.LockNumber14 = min;
        GameConst.LockNumber13 = min;
        GameConst.LockNumber12 = min;
        GameConst.LockNumber11 = min;
        GameConst.LockNumber10 = min;
        GameConst.LockNumber9 = min;
        GameConst.LockNumber8 = min;
        GameConst.LockNumber7 = min;
        GameConst.LockNumber6 = min;
        GameConst.LockNumber5 = min;
        GameConst.LockNumber4 = min;
        GameConst.LockNumber3 = min;
        GameConst.LockNumber2 = min;
        GameConst.LockNumber1 = min;
    }

    private void Max()
    {
        // Sets every lock value to 1, so LoadCollection returns 44 and the bar fill becomes 1.
        float max = 1;
        GameConst.LockNumber44 = max;
        GameConst.LockNumber43 = max;
        GameConst.LockNumber42 = max;
        GameConst.LockNumber41 = max;
        GameConst.LockNumber40 = max;
        GameConst.LockNumber39 = max;
        GameConst.LockNumber38 = max;
        GameConst.LockNumber37 = max;
        GameConst.LockNumber36 = max;
        GameConst.LockNumber35 = max;
        GameConst.LockNumber34 = max;
        GameConst.LockNumber33 = max;
        GameConst.LockNumber32 = max;
        GameConst.LockNumber31 = max;
        GameConst.LockNumber30 = max;
        GameConst.LockNumber29 = max;
        GameConst.LockNumber28 = max;
        GameConst.LockNumber27 = max;
        GameConst.LockNumber26 = max;
        GameConst.LockNumber25 = max;
        GameConst.LockNumber24 = max;
        GameConst.LockNumber23 = max;
        GameConst.LockNumber22 = max;
        GameConst.LockNumber21 = max;
        GameConst.LockNumber20 = max;
        GameConst.LockNumber19 = max;
        GameConst.LockNumber18 = max;
        GameConst.LockNumber17 = max;
        GameConst.LockNumber16 = max;
        GameConst.LockNumber15 = max;
        GameConst.LockNumber14 = max;
        GameConst.LockNumber13 = max;
        GameConst.LockNumber12 = max;
        GameConst.LockNumber11 = max;
        GameConst.LockNumber10 = max;
        GameConst.LockNumber9 = max;
        GameConst.LockNumber8 = max;
        GameConst.LockNumber7 = max;
        GameConst.LockNumber6 = max;
        GameConst.LockNumber5 = max;
        GameConst.LockNumber4 = max;
        GameConst.LockNumber3 = max;
        GameConst.LockNumber2 = max;
        GameConst.LockNumber1 = max;
    }

    public void CourseGame()
    {
        // The course panel replaces the start panel, and CloseUI brings the start panel back.
        UI1.SetActive(true);
        StartUI.SetActive(false);
    }

    public void CloseUI()
    {
        // tween stays null until the about page is first opened. Killing ends the scroll;
        // AboutAnimation makes a new tween each time.
        if (tween != null)
        {
            tween.Kill();
        }
        // Hides every sub-panel, whichever one was open, so CloseUI acts as the single back action
        // for all of them.
        UI1.SetActive(false);
        UI2.SetActive(false);
        SelectUI.SetActive(false);
        MainUI.transform.FindChild("About").gameObject.SetActive(false);
        StartUI.SetActive(true);
    }

    public void AboutGame()
    {
        AboutAnimation();
    }

    private void AboutAnimation()
    {
        // Resets the image to local y -3 before each run, so reopening the page starts the scroll
        // from the bottom.
        MainUI.transform.FindChild("About/Back/Image").localPosition = new Vector3(0,-3, 0);
        StartUI.SetActive(false);
        MainUI.transform.FindChild("About").gameObject.SetActive(true);
        // DOMoveY tweens the world y, not the local y, to 8 over 30 seconds at constant speed.
        // CloseUI can kill the tween early.
        tween =
 MainUI.transform.FindChild("About/Back/Image").DOMoveY(8f, 30).SetEase(Ease.Linear);
    }

    public void ExitGame()
    {
        // Application.Quit has no effect inside the Unity editor.
        Application.Quit();
    }
}
