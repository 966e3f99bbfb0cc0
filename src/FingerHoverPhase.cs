using UnityEngine;

/// <summary>
/// Describes the current hover phase of a finger
/// </summary>
public enum FingerHoverPhase
{
    /// <summary>
    /// No hover gesture
    /// </summary>
    None,

    /// <summary>
    /// Hover gesture started
    /// </summary>
    Enter,

    /// <summary>
    /// Hover gesture ended
    /// </summary>
    Exit
}
