/*
 * Each frame, also in the editor, sets the UIRoot on this object to manual height and derives that
 * height from the screen's shape, opening the minimum and maximum height limits so they never
 * clamp it.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public class NGUIUtilScalableUIRoot : MonoBehaviour {
  private UIRoot uiRoot_;
  public int manualWidth = 480;
  public int manualHeight = 800;

  void Awake() {
    uiRoot_ = GetComponent<UIRoot>();
  }

  void Update() {
    if (!uiRoot_) {
      return;
    }
    if (manualWidth <= 0 || manualHeight <= 0) {
      return;
    }

    var newHeight = (float)manualHeight;
    // A 720x1600 screen against 480x800 gives 1.33, so height becomes 1067; screens wider than the
    // reference keep 800.
    var aspectRatio =
      (Screen.height * manualWidth) / (float)(Screen.width * manualHeight);
    if (aspectRatio > 1.0f) {
      newHeight *= aspectRatio;
    }

    if (uiRoot_.automatic) {
      uiRoot_.automatic = false;
    }

    if (uiRoot_.manualHeight != newHeight) {
      uiRoot_.manualHeight = (int)Math.Round(
          newHeight, 0, MidpointRounding.AwayFromZero);
    }
    if (uiRoot_.minimumHeight > 1) {
      uiRoot_.minimumHeight = 1;
    }
    if (uiRoot_.maximumHeight < int.MaxValue) {
      uiRoot_.maximumHeight = int.MaxValue;
    }
  }
}
