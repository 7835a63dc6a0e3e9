/*
 * Plays movies 1 to 4 in sequence. LateUpdate reads which file the main player holds and sets
 * moviestate from it. When a movie ends, MovieEnd uses that state to re-center the view and start
 * the next movie; the end of Movie4 starts nothing. While GameConst.MovieBj is false, FixedUpdate
 * watches frame checkpoints and sets it once one is reached, and MovieEnd clears it again. It also
 * closes the 2D clip once that clip finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainMenu : MonoBehaviour
{
    public MovieState moviestate;
    public GameObject GazeImage;
    /// <summary>
    /// Assigned in Awake, so other objects can reach this menu from their Start onward.
    /// </summary>
    public static MainMenu _instance;
    public Transform MovieTrans;
    public Transform MojingTrans;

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
        _instance = this;
    }

	// Use this for initialization
	void Start () {
        MovieManager._instance.PlayMovie("1", false);
        moviestate = MovieState.Movie1;         
	}

    private void ResetVRTransform()
    {
        // Keeps only the head's yaw, so the movie transform turns toward the viewer's heading
        // while staying level.
        MovieTrans.eulerAngles = new Vector3(0, MojingTrans.eulerAngles.y, 0);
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

    void MovieEnd()
    {
        GameConst.MovieBj = false;
        // In this class moviestate is set only in Start and LateUpdate, so when these checks run
        // it still names the movie that just ended.
        if (moviestate == MovieState.Movie1)
        {
            ResetVRTransform();
            MovieManager._instance.PlayMovie("2", false);
        }
        if (moviestate == MovieState.Movie2)
        {
            ResetVRTransform(); 
            MovieManager._instance.PlayMovie("3", false);
        }
        if (moviestate == MovieState.Movie3)
        {
            ResetVRTransform(); 
            MovieManager._instance.PlayMovie("4", false); 
        }         
    }

    void LateUpdate()
    {
        // This is an exact file-name match; any other path leaves moviestate unchanged. Each match
        // also resets GameConst.MovieEndIndex to 0.
        switch (MovieManager._instance._MediaPlayer.m_VideoPath)
        {
            case "2.mp4":
                moviestate = MovieState.Movie2;
                GameConst.MovieEndIndex = 0; 
                    break;

            case "1.mp4":
                moviestate = MovieState.Movie1;
                GameConst.MovieEndIndex = 0;
                break;

            case "3.mp4":
                 moviestate = MovieState.Movie3;
                GameConst.MovieEndIndex = 0; 
                break;

            case "4.mp4":
                moviestate = MovieState.Movie4;
                GameConst.MovieEndIndex = 0;
                break;

            default:
                break;
        }

        // While qipao is set, the curved player is closed and qipao is cleared once 2D.mp4 reports
        // that it has finished.
        if (Movie2D._instance.qipao)
        {
            switch (Movie2D._instance.CurveMediaPlayer.m_VideoPath)
            {
                case "2D.mp4":
                    if (Movie2D._instance.CurveMediaPlayer.Control.IsFinished())
                    {
                        Movie2D._instance.CloseMovie();
                        Movie2D._instance.qipao = false;
                    }
                    break;
            }
        }
    }
     
    void FixedUpdate()
    {
        // Once MovieBj is true these checks stop until MovieEnd clears it, so a checkpoint that
        // sets it is acted on only once per movie.
        if (!GameConst.MovieBj)
        {
            switch (moviestate)
            {
                case MovieState.Movie1:
                    if (MovieManager._instance.CheckFrame(20, false))
                    {
                        GameConst.MovieBj = true;
                    }
                    break;
                case MovieState.Movie2:
                    if (MovieManager._instance.CheckFrameNoPause(18))
                    {
                        
                    }
                    if (MovieManager._instance.CheckFrameNoPause(38))
                    {
                        GameConst.MovieBj = true;
                    }
                    break;
                case MovieState.Movie3:
                    if (MovieManager._instance.CheckFrameNoPause(17))
                    {

                    }
                    else if (MovieManager._instance.CheckFrameNoPause(52))
                    {

                    }
                    break;
            }
        }
         
    }

    IEnumerator DelayChange()
    {
        // Clears MovieBj one second after the coroutine starts, which reopens the frame checks.
        yield return new WaitForSeconds(1);
        GameConst.MovieBj = false; 
    }
}
