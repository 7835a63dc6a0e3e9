using UnityEngine;

namespace CurvedUI
{
    // Create argument list for your event, you must add an argument for the caster, so you know 
    //  which controller actually caused this event. Also define other arguments, if needed.
    public struct ViveInputArgs
    {
        /// <summary>
        /// Identifies which controller raised the event, so it must always be set.
        /// </summary>
        public uint controllerIndex;    // argument for the caster of this events is always required
        // These are EXAMPLE arguments, other events require completely different values.
        public float buttonPressure;
        /// <summary>
        /// Only meaningful to events that read the touchpad.
        /// </summary>
        public Vector2 touchpadAxis;
    }

    // 1. Every event is a delegate that accepts as arguments; the event sender (always an object) and 
    //  the arguments (defined in step 1). 
    // 2. Always add ViveInput to the delegate name.
    public delegate void ViveInputEvent(object sender, ViveInputArgs e);
}
