using System.Linq;
using UnityEngine;

/// <summary>
/// Represents the state of a gesture recognizer
/// </summary>
public enum GestureRecognitionState
{
    /// <summary>
    /// Finger down, gesture has not recognized yet
    /// </summary>
    Ready,

    /// <summary>
    /// The gesture has started and is waiting for certain amount of time or condition to pass before
    ///  transitioning to the in progress state. The recognizer state may go from this state to ready or failed
    ///  state if the gesture condition cause the gesture to fail or end. You may choose to setup your gesture
    ///  so that pasing the start phase immediately transitions it to in progress or recognized by setting
    ///  a minimum duration threshold to 0.
    /// </summary>
    Started,

    /// <summary>
    /// Finger is down and movement(s) or other action(s) have occurred.
    ///  Gesture has been recognized and is in progress (all conditions for success have been met though not ended yet).
    /// </summary>
    InProgress,

    /// <summary>
    /// Gesture has failed. Possible causes include finger up too frequently, motion threshold not met, etc.
    /// </summary>
    Failed,

    /// <summary>
    /// Gesture has ended. Finger is up and all conditions for gesture success have been met.
    /// </summary>
    Ended,

    /// <summary>
    /// Alias for Ended.
    /// </summary>
    Recognized = Ended
}
