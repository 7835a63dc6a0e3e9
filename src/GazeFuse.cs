/*
 * Fills an Image with the gaze input module's gaze fraction and publishes, through the static
 * ifin, whether the fill has reached 0.9.
 */
using UnityEngine;
using UnityEngine.UI;

public class GazeFuse : MonoBehaviour
{
    public GameObject gazeGameObject;
    private Image image;
    public static bool ifin = false;
    void Start()
    {
        image = GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        // A gaze target on layer 9 returns early, so the fill and ifin keep the previous frame's
        // values.
        if (GazeInputModule.gazeGameObject != null && GazeInputModule.gazeGameObject.layer == 9)
        {
            return;
        }

        // When gazeGameObject is left empty, the fill follows whatever is being gazed at.
        if (gazeGameObject == null || GazeInputModule.gazeGameObject == gazeGameObject)
        {
            FuseAmountChanged(GazeInputModule.gazeFraction);
        }

        if (image.fillAmount >= 0.9f)
        {
            ifin = true;
        }
        else
        {
            ifin = false;
        }
    }

    void FuseAmountChanged(float fuseAmount)
    {
        if (image != null)
        {
            image.fillAmount = fuseAmount;
        }
    }
}
