using UnityEngine;

/// <summary>
/// Describes the current motion phase of the finger
/// </summary>
public enum FingerMotionPhase
{
    /// <summary>
    /// No motion gesture
    /// </summary>
    None,

    /// <summary>
    /// Motion gesture started
    /// </summary>
    Started,

    /// <summary>
    /// Motion gesture updated
    /// </summary>
    Updated,

    /// <summary>
    /// Motion gesture ended
    /// </summary>
    Ended
}
