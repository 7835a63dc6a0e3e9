/*
 * On wake, picks the headset model from GameConst.isJi and turns VR mode off when
 * GameConst.isphone is set.
 */
using UnityEngine;

public class Fit : MonoBehaviour
{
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
}
