using UnityEngine;

/// <summary>
/// Base of the ways a MainCamera can move. m_Camera is the MainCamera whose transform the behaviour
/// moves and whose Camera it sizes; m_Player is the player it watches.
/// </summary>
public abstract class CameraBehaviour
{
    protected Player m_Player;
    protected MainCamera m_Camera;

    public void Init(MainCamera camera, Player player)
    {
        m_Camera = camera;
        m_Player = player;
    }

    public virtual void Activate()
    {

    }

    public virtual void Deactivate()
    {

    }

    public virtual Vector3 GetControlRotation()
    {
        return Vector3.zero;
    }

    public abstract void UpdateRotation(float yawAmount, float pitchAmount);

    public abstract void SetFacingDirection(Vector3 direction);

    public abstract bool UsesStandardControlRotation();

    public abstract void UpdateCamera();

    public abstract void UpdateCameraZoom(float input);
}
