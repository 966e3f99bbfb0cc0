using UnityEngine;

/// <summary>
/// Values for a particular swipe gesture phase.
/// </summary>
public enum ContinuousGesturePhase
{
    /// <summary>
    /// No continous gesture.
    /// </summary>
    None,

    /// <summary>
    /// Continous gesture started.
    /// </summary>
    Started,

    /// <summary>
    /// Continous gesture updated.
    /// </summary>
    Updated,

    /// <summary>
    /// Continous gesture ended.
    /// </summary>
    Ended
}
