using UnityEngine;

/// <summary>
/// Gesture reset modes
/// </summary>
public enum GestureResetMode
{
    /// <summary>
    /// Reset the gesture immediately, all conditions are lost (finger position, phase, etc.)
    /// </summary>
    Default,

    /// <summary>
    /// Reset on next frame, finger position will be the same, but all other conditions are cleared
    /// </summary>
    NextFrame,

    /// <summary>
    /// Reset at end of touch sequence. This doesn't have any meaning for continuous gestures whose touch sequence doesn't end,
    /// but for discrete gestures this will not end the gesture until the user ends the touch sequence.
    /// </summary>
    EndOfTouchSequence
}
