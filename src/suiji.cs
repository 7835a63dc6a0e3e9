/*
 * Fades images in and out in batches of nine. Start saves each image's position to PlayerPrefs,
 * turns it toward a, sets color b and gives it a sprite from Test. From two seconds on, Update
 * picks which show objects are active by the yaw of a's first child. It fades the current nine in,
 * holds, then fades them out while moving them toward a, and after four batches restores every
 * image.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class suiji : MonoBehaviour
{
    public GameObject[] tupian;
    public int currentnum;
    public Color b =new Color (255,255,255,0f);
    public float Colora;
    public GameObject a;
    public float time;
    public float timea;
    public bool isHide;
    public float zong;
    public static suiji instance;
    public GameObject show1;
    public GameObject show2;
    public GameObject show3;
    public GameObject show4;
    public bool isOpen;
    void Awake()
    {
        // The last suiji to run Awake is the one instance points to.
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
         b = new Color(255, 255, 255, 0f);
       Colora = 0f;
        isOpen = true;
        for (int i = 0; i < tupian.Length; i++)
        {
            // Keys are the index plus an axis letter, such as 3x, 3y and 3z, and are read back in
            // the reset below.
            PlayerPrefs.SetFloat(i + "x", tupian[i].transform.position.x);
            PlayerPrefs.SetFloat(i + "y", tupian[i].transform.position.y);
            PlayerPrefs.SetFloat(i + "z", tupian[i].transform.position.z);

            tupian[i].transform.LookAt(a.transform);
            tupian[i].GetComponent<Image>().color = b;
            // Images past the loaded sprites get none, so a phone with fewer photos still sets up
            // and saves every image.
            tupian[i].GetComponent<Image>().sprite = i < Test.instance.tupian2.Count ? Test.instance.tupian2[i] : null;
        }
    }

    // Update is called once per frame
    void Update()
    {
        zong += Time.deltaTime;
        if (zong >= 2f && isOpen)
        {
            // A yaw strictly between 110 and 235 degrees shows show1 alone; any other yaw shows
            // show2 to show4 instead.
            if (a.transform.GetChild(0).transform.rotation.eulerAngles.y > 110f && a.transform.GetChild(0).transform.rotation.eulerAngles.y < 235f)
            {
                show1.SetActive(true);
                show2.SetActive(false);
                show3.SetActive(false);
                show4.SetActive(false);
            }
            else
            {
                show1.SetActive(false);
                show2.SetActive(true);
                show3.SetActive(true);
                show4.SetActive(true);
            }
            if (b.a<=1f&&!isHide)
            {
               time += Time.deltaTime;
                // Alpha rises 0.03 per tenth of a second, so from 0 it first exceeds 1 on the 34th
                // step, roughly 3.4 seconds.
                if (time>=0.1f)
                {
                    Colora += 0.03f;
                    
                    b.a = Colora;
                    time = 0;
                    // Each batch touches indices currentnum to currentnum+8, so the last batch
                    // needs tupian to hold at least 36 entries.
                    for (int i = 0; i < 9; i++)
                    {
                        tupian[i + currentnum].GetComponent<Image>().color = b;
                    }
                    
                }
                
            }
            else
            {
                
                // Setting isHide keeps the fade-out branch running even after alpha drops back
                // below 1.
                isHide = true;
                timea += Time.deltaTime;
                if (timea>=2)
                {
                    time += Time.deltaTime;
                    if (time >= 0.1f)
                    {
                        Colora -= 0.03f;
                        b.a = Colora;
                        for (int i = 0; i < 9; i++)
                        {
                            tupian[i + currentnum].GetComponent<Image>().color = b;

                            // A new 20-second move toward a's position is started on each fade-out
                            // step for every image in the batch.
                            tupian[i + currentnum].transform.DOMove(a.transform.position, 20f, false);
                        }
                       
                        time = 0;
                    }
                }
        
            }
            if (b.a<=0f&&isHide)
            {
                isHide = false;
                timea = 0;
                // Advancing by nine selects the next batch; batches start at 0, 9, 18 and 27.
                currentnum += 9;
                // After four sets of nine, tweens are killed and every image is reset to its saved
                // position.
                if (currentnum>=36)
                {
                    currentnum = 0;
                    for (int i = 0; i < tupian.Length; i++)
                    {
                        tupian[i].transform.DOKill();
                        tupian[i].transform.LookAt(a.transform);
                        tupian[i].GetComponent<Image>().color = b;
                        tupian[i].transform.position = new Vector3(PlayerPrefs.GetFloat(i + "x"), PlayerPrefs.GetFloat(i + "y"), PlayerPrefs.GetFloat(i + "z"));
                    }
                }
            }
        }
    }
}
