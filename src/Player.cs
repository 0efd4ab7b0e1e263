using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/*
 *   This class controls the player on the battlefield as well as 
 *   gives the player a character. It also manages the input that the
 *   player is giving onto their character as well as their weapons.
 */
public class Player : MonoBehaviour
{
    private PlayerController Controller;

    [SerializeField]
    private GameObject PlayerSprite;

    [SerializeField]
    private AttackSlots AttackSlots;

    [SerializeField]
    private Character PlayerCharacter;

    bool LookingRight = true;

    bool isInvulnerable = false;

    // Use this for initialization
    void Start ()
    {
        SetupHumanPlayer();
    }

    // Update is called once per frame
    void Update () {
        HandleInput();
    }

    private void LateUpdate()
    {
        
    }

    public PlayerController GetPlayerController()
    {
        return Controller;
    }

    public void PauseGame()
    {
        UIManager.Instance.OnGamePaused();
    }

    public void ResumeGame()
    {
        UIManager.Instance.OnGameResume();
    }
    void HandleInput()
    {
        /*
         *  This is where all the input from the player is handled. Input is received from Controllers and given
         *  commands such as move, action and interact.
         */

        if (Controller.PauseButton())
        {
            if (DataManager.Instance.currentState == DataManager.PlayState.Paused)
            {
                ResumeGame();
            }
            else
            {
                PauseGame();
            }
        }

        // Checked after the pause toggle, so the button still works while paused. All other input
        // is ignored until resume.
        if (DataManager.Instance.currentState == DataManager.PlayState.Paused)
        {
            return;
        }

        if (Controller.GetMoveInput() != Vector2.zero)
        {
            MovePlayer(Controller.GetMoveInput());
        }

        if(Controller.Interact())
        {
            TEST_UI();
        }
        
        RotatePlayer();
    }

    bool TEST_PANEL_OPENED = false;
    /// <summary>
    /// Toggles the equipment window, and the flag records only the last toggle made here.
    /// </summary>
    public void TEST_UI()
    {
        if (!TEST_PANEL_OPENED)
        {
            UIManager.Instance.GetEquipmentWindow().SetActive(true);

            UIManager.Instance.GetEquipmentWindow().GetComponent<UI_NewEquipmentPanelScript>().OpenChoicePanels();

            TEST_PANEL_OPENED = true;
        }
        else
        {     
            UIManager.Instance.GetEquipmentWindow().SetActive(false);

            TEST_PANEL_OPENED = false;
        }
    }

    /*
     * Moves the player by X and Y acccording to the given values, with the values applied by the players
     * speed statistic. 
     */
    void MovePlayer(Vector2 input)
    {
        float speed = GetCharacter().GetStats().Current_Speed;

        // Determine direction of movement.
        float x = 0;
        float y = 0;
        // Only the sign of each axis is used, so diagonal movement is faster. At speed 5, both
        // axes move 5 units per second, about 7.07 overall.
        if (input.x != 0)
        {
            if (input.x > 0)
            {
                x = speed;
            }
            else
            {
                x = -speed;
            }
        }
        if (input.y != 0)
        {
            if (input.y > 0)
            {
                y = speed;
            }
            else
            {
                y = -speed;
            }
        }
        // Scaled by deltaTime, so movement stops while timeScale is 0.
        Vector2 newPos = new Vector2(x * Time.deltaTime + transform.position.x, y * Time.deltaTime + transform.position.y);
        transform.position = newPos;
    }

    /*
     * Check to make sure that the player is registered in the player controller and the player manager. (Human Only)
     */
    bool SetupHumanPlayer()
    {
        // Unity reports a destroyed Player as null, so a new one can register once the old one is
        // gone. Any duplicate arriving while one is registered destroys itself.
        if (LevelManager.Instance.GetPlayer() == null)
        {
            LevelManager.Instance.RegisterPlayer(this);
            Controller = new PlayerController();
            Controller.Init(this);
            return true;
        }
        // Deactivated first, so the duplicate gets no Update before the deferred destroy.
        gameObject.SetActive(false);
        Destroy(gameObject);
        return false;
    }

    /*
     * Rotate the player so they always face the direction of where the cursor is 
     * looking at the beginning of each frame.
     */
    void RotatePlayer()
    {
        Vector2 mousePosition = Input.mousePosition;
        Vector2 thisPosition = Camera.main.WorldToScreenPoint(this.transform.position);
        Vector3 scale = transform.localScale;

        // Flips by negating scale.x only when the cursor crosses the player's screen x.
        // LookingRight keeps a second flip from undoing the first. Needs a camera tagged
        // MainCamera.
        if (LookingRight == true)
        {
            if (thisPosition.x > mousePosition.x)
            {
                scale.x = -scale.x;
                transform.localScale = scale;
                LookingRight = false;
            }
        }
        else if (LookingRight == false)
        {
            if (thisPosition.x < mousePosition.x)
            {
                scale.x = -scale.x;
                transform.localScale = scale;
                LookingRight = true;
            }
        }
    }

    private void OnCollisionEnter(Collision collision)
    {

    }

    /// <summary>
    /// Runs each physics step while an enemy overlaps, and the invulnerability window limits hits
    /// to one per 0.8 seconds. Objects tagged Enemy must carry an Enemy component.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Enemy")
        {
            Enemy enemy = collision.gameObject.GetComponent<Enemy>();
            DamagePlayer(enemy.GetDamage());
        }
    }

    #region getter and setters

    public AttackSlots GetPlayerAttackSlots()
    {
        return AttackSlots;
    }

    public Character GetCharacter()
    {
        return PlayerCharacter;
    }

    public void SetCharacter(Character character)
    {
        PlayerCharacter = character;
    }

    private void DamagePlayer(int dmg)
    {
        if (isInvulnerable)
        {
            return;
        }
        PlayerCharacter.GetStats().Current_Health -= dmg;
        UIManager.Instance.GetHealthBar().GetComponent<UI_HealthBar>().OnHealthChange();
        DataManager.Instance.DamageTaken += dmg;
        // On death, the invulnerability coroutine is skipped because play is frozen.
        if (PlayerCharacter.GetStats().Current_Health <= 0)
        {
            OnDeath();
            return;
        }
        StartCoroutine(InvulFramesStart());
    }

    private void OnDeath()
    {
        Time.timeScale = 0;
        // The final score is worked out before the game-over text is set.
        DataManager.Instance.CalculateScore();
        UIManager.Instance.GetHighScoreScreen().SetActive(true);
        UIManager.Instance.GetGameOverScreen().SetActive(true);
        UIManager.Instance.GetGameOverScreen().GetComponent<UI_GameOverScreen>().SetText();
        UIManager.Instance.GetHighScoreScreen().SetActive(false);
    }
    #endregion

    /*
     * Makes the player briefly transparent and immune to damage after being hit.
     */
    IEnumerator InvulFramesStart()
    {
        // Needs a SpriteRenderer on the Character's object. Setting plain white afterwards
        // replaces any tint.
        SpriteRenderer sprite = GetCharacter().GetComponent<SpriteRenderer>();
        sprite.color = new Color(1f, 1f, 1f, 0.6f);
        isInvulnerable = true;
        // WaitForSeconds uses scaled time, so time spent paused does not count toward the 0.8
        // seconds.
        yield return new WaitForSeconds(0.8f);
        isInvulnerable = false;
        sprite.color = new Color(1f, 1f, 1f, 1f);
    }
}
