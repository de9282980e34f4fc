/*
 * Scene controller whose only behaviour is a top-left back button that returns to the native side
 * through BackToNative.
 */
using UnityEngine;

/// <summary>
/// Controls the non-tracking part of the inner scene.
/// </summary>
public class InnerViewController : ALLARIABehaviour {
    private ImageButton backButton;
    
    protected override void StartScene() {
        // Built in StartScene, which the base class calls from Start.
        backButton = new ImageButton ("back", "back", HPosition.HLeft, VPosition.VTop);
    }
    
    void Update() {
    }

    protected override void OnTrackingLost (ALLARIABehaviour.Trackable t) {
    }

    protected override void OnTrackingFound (ALLARIABehaviour.Trackable t) {
    }

    void OnGUI() {
        if (backButton.Button ()) {
            BackToNative ();
        }
    }
}
