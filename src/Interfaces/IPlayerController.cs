/*
 * Defines what supplies a Player's controls: Init receives the Player, and the other members give
 * movement and look vectors, an aim target, a control rotation and boolean button queries.
 */
using UnityEngine;

namespace Interfaces
{
    public interface IPlayerController
    {
        public void Init(Player player);
        public void UpdateControls();

        // Movement
        public void SetFacingDirection(Vector3 direction);
        public void AddLedgeDir(Vector3 ledgeDir);
        public Vector3 GetControlRotation();
        public Vector2 GetMoveInput();
        public Vector3 GetLookInput();
        public Vector3 GetAimTarget();

        public bool MouseLeftClick();
        public bool MouseRightClick();
        public bool JumpInput();
        public bool PauseButton();
        public bool Interact();
    }
}
