/*
 * Keeps an orthographic camera centred on the player at a set z. Activate sets the orthographic
 * size to 12, places the camera at the player offset by YOffset at z -20, and sets the cursor to
 * the Reticle texture loaded from Resources. UpdateCamera repeats that placement on each call
 * using the current zoom distance, and UpdateCameraZoom moves that distance within -20 to -30.
 * Rotation input is only stored, and the standard control rotation is turned off.
 */
using UnityEngine;

public class PlayerCameraBehaviour : CameraBehaviour
{
    private const float OrthoSize = 12f;

    /// <summary>
    /// Both bounds are negative, so Min is the nearer one and Max the farther one.
    /// </summary>
    private const float MinDistCameraZ = -20;
    private const float MaxDistCameraZ = -30;

    private float YOffset;
    private float currentDistFromPlayer;

    Texture2D cursorImg;

    public override void Activate()
    {
        base.Activate();
        cursorImg = (Texture2D) Resources.Load("Reticle");
        
        Vector3 camerasPos = m_Player.transform.position;
        camerasPos.y += YOffset;
        camerasPos.z = MinDistCameraZ;
        currentDistFromPlayer = camerasPos.z;

        m_Camera.GetComponent<Camera>().orthographicSize = OrthoSize;
        m_Camera.transform.position = camerasPos;

        // A hotspot of Vector2.zero puts the click point at the texture's top-left corner.
        Cursor.SetCursor(cursorImg,Vector2.zero, CursorMode.Auto);
    }

    public override void Deactivate()
    {
        base.Deactivate();
    }

    public override void UpdateRotation(float yawAmount, float pitchAmount) {
        m_YawInput = yawAmount;
        m_PitchInput = pitchAmount;
    }

    public override void SetFacingDirection(Vector3 direction)
    {

    }

    public override Vector3 GetControlRotation()
    {
        return base.GetControlRotation();
    }

    public override bool UsesStandardControlRotation()
    {
        return false;
    }

    Vector3 m_GoalPos;

    public override void UpdateCamera()
    {
        Vector3 cameraPos = m_Player.transform.position;
        cameraPos.y += YOffset;
        cameraPos.z = currentDistFromPlayer;

        m_Camera.transform.position = cameraPos;
    }

    public override void UpdateCameraZoom(float input)
    {
        // Positive input moves the camera back by 0.05 per unit, and the result is clamped to -30
        // to -20. Example: at -20, an input of 40 gives -22, while -40 would give -18 and is
        // clamped back to -20. Before Activate the distance is 0, which is outside the range, so
        // it is only clamped to -20.
        float zoomMultiplier = input * 0.05f;
        if (currentDistFromPlayer <= MinDistCameraZ && currentDistFromPlayer >= MaxDistCameraZ)
        {
            currentDistFromPlayer -=  zoomMultiplier;
        }
        if(currentDistFromPlayer > MinDistCameraZ)
        {
            currentDistFromPlayer = MinDistCameraZ;
        }
        if(currentDistFromPlayer < MaxDistCameraZ)
        {
            currentDistFromPlayer = MaxDistCameraZ;
        }
    }

    private Vector3 CameraStartPos;
    float m_YawInput;
    float m_PitchInput;
}
