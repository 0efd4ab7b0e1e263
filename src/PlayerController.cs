/*
 * Supplies player input for the IPlayerController interface from Unity's Input Manager and binds
 * the player to the main camera's MainCamera component. Init must run first, because ControlCamera
 * stays null until then and UpdateControls returns early without it. Mouse look passes through
 * only while m_EnableMouseControl is set, and the two cursor methods control that flag.
 */
using UnityEngine;

public class PlayerController : Interfaces.IPlayerController
{
    public MainCamera ControlCamera { get; private set; }

    private bool m_EnableMouseControl = false;
    
    public void Init(Player player)
    {
        ControlCamera = Camera.main.GetComponent<MainCamera>();

        if(player != null)
        {
            ControlCamera.SetPlayer(player);
        }
    }

    public MainCamera GetMainCamera()
    {
        return ControlCamera;
    }

    public void UpdateControls()
    {
        if(ControlCamera == null)
        {
            return;
        }

        GetLookInput();

    }
    public void SetFacingDirection(Vector3 direction)
    {
        
    }

    public void AddLedgeDir(Vector3 ledgeDir)
    {
        
    }


    public bool MouseLeftClick()
    {
        return Input.GetButton("LeftClick");
    }

    public bool MouseRightClick()
    {
        return Input.GetButton("RightClick");
    }

    public bool JumpInput()
    {
        return Input.GetButtonDown("Jump");
    }

    public bool PauseButton()
    {
        return Input.GetButtonDown("Pause");
    }

    public bool Interact()
    {
        return Input.GetButtonDown("Interact");
    }
    
    public Vector3 GetControlRotation()
    {
        return ControlCamera.ControlRotation;
    }

    public Vector2 GetMoveInput()
    {
        return new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
    }

    public Vector3 GetLookInput()
    {
        // Look input is zero while the flag is clear; otherwise vertical mouse motion goes in x
        // and horizontal motion in y.
        if(!m_EnableMouseControl)
        {
            return Vector3.zero;
        }

        return new Vector3(Input.GetAxis("Mouse Y"), Input.GetAxis("Mouse X"), 0);
    }

    public Vector3 GetAimTarget()
    {
        return Vector3.zero;
    }

    /// <summary>
    /// Clearing the flag makes GetLookInput return zero while the cursor is free and visible.
    /// </summary>
    public void EnableMouseControl()
    {
        Cursor.lockState = CursorLockMode.None;
        m_EnableMouseControl = false;
        Cursor.visible = true;
    }

    public void DisableMouseControl()
    {
        Cursor.lockState = CursorLockMode.Locked;
        // The flag follows whether the lock took effect, and the cursor is hidden only while the
        // flag is set.
        m_EnableMouseControl = Cursor.lockState == CursorLockMode.Locked;
        Cursor.visible = !m_EnableMouseControl;
    }
    
}
