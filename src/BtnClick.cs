/*
 * Turns a button into a movie selector: its GameObject name is the movie key, looked up in the
 * shared movie list and then passed to the Android player.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnClick : MonoBehaviour
{
    string defaultPath;
    void Start()
    {
        defaultPath = FilesManager.Pictures;
        this.GetComponent<Button>().onClick.AddListener(ClickButtonFun);//设置监听 
    }

    void ClickButtonFun()
    {
        if (this.name == string.Empty)
        {
            return;
        }
        // The loop has no break, so with duplicate names the last matching index wins. If no entry
        // matches, CurrentIndex keeps its old value.
        for (int i = 0; i < MyMovieList._instance.list.Count; i++)
        {
            if (MyMovieList._instance.list[i] == this.name)
            {
                MovieLoadForAndroid._instance.CurrentIndex = i;
            }
        }
        MovieLoadForAndroid._instance.nowPlayingMovie = this.name;
        MovieLoadForAndroid._instance.PlayMovie(this.name, true);
    }
}
