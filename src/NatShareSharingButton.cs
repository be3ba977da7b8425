using UnityEngine;

/// <summary>
/// The share camera mode: a card with the player's picture and names, shown over the map for a
/// screenshot. It is opened like any panel; the share notice's button closes it through
/// InActiveCameraMode.
/// </summary>
public class NatShareSharingButton : MonoBehaviour
{
    [Header("Camera Mode")]
    public GameObject CameraMode;

    public void InActiveCameraMode()
    {
        CameraMode.SetActive(false);
    }
}
