/*
 * Spins a loading image and handles the start panel buttons. The buttons either switch between
 * ui1, ui2 and ui3, or store the headset and phone choices in GameConst before loading scene 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class RotateLoding : MonoBehaviour
{
    public Image image;
    public Image jindutiao1;
    public float speed = 40;
    public GameObject ui1;
    public GameObject ui2;
    public GameObject ui3;
    void Awake()
    {
    }
    void Update()
    {
        // Rotates by speed degrees per frame, so the spin rate depends on frame rate: at 60 fps
        // the default of 40 gives 2400 degrees per second.
        image.transform.Rotate(new Vector3(0, 0, -speed));
    } 

    public void JI()
    {
        ui1.SetActive(false);
        ui2.SetActive(true);
    }
    public void NoJi()
    {
        GameConst.isJi = false;
        ScenesManagers.CreateInstance().LoadScene(1, false); 
        Debug.Log("ji");
    }
    public void YesJi()
    {
        GameConst.isJi = true;
        ScenesManagers.CreateInstance().LoadScene(1, false);
        Debug.Log("ji");
    }

    public void Phone()
    {
        GameConst.isphone = true;
        ScenesManagers.CreateInstance().LoadScene(1, false);
    }

    public void About()
    {
        ui3.SetActive(true);
        ui2.SetActive(false);
        Debug.Log("jiii");
    }

    public void Exit()
    {
        ui3.SetActive(false);
        ui2.SetActive(true);
    }
}
