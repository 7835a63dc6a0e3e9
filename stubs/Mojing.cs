// Stand-in for the Mojing VR glasses SDK: the head's glasses settings, and the gaze input module's
// state, which the host sets.
using UnityEngine;

public class MojingVRHead
{
    public enum GlassesTypes
    {
        MojingII,
        MojingIV
    }

    public static readonly MojingVRHead Instance = new MojingVRHead();
    public GlassesTypes GlassesType;
    public bool VRModeEnabled = true;
}

public class GazeInputModule
{
    public static GameObject gazeGameObject;
    public static float gazeFraction;
}
