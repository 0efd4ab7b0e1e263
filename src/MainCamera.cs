using UnityEngine;

/// <summary>
/// Sits on the camera tagged MainCamera. Once it has a player, its PlayerCameraBehaviour follows
/// that player and zooms with the scroll wheel every frame.
/// </summary>
public class MainCamera : MonoBehaviour
{
    private CameraBehaviour m_CameraBehaviour = new PlayerCameraBehaviour();

    private bool m_HasPlayer = false;

    public Vector3 ControlRotation
    {
        get { return m_CameraBehaviour.GetControlRotation(); }
    }

    public void SetPlayer(Player player)
    {
        m_CameraBehaviour.Init(this, player);
        m_CameraBehaviour.Activate();
        m_HasPlayer = true;
    }

    private void LateUpdate()
    {
        if (!m_HasPlayer)
        {
            return;
        }

        m_CameraBehaviour.UpdateCameraZoom(Input.GetAxis("Mouse ScrollWheel"));
        m_CameraBehaviour.UpdateCamera();
    }
}
