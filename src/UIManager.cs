/*
 * Keeps one persistent instance holding references to frequently used UI objects, exposed through
 * paired getters and setters so that scene objects can register themselves. Pausing and resuming
 * change the time scale, DataManager's play state and the pause menu's visibility together.
 */
using UnityEngine;

/*
 *   Stores the data on UI elements that frequently are used throughout the program as well as functions to call them or update them.
 */
public class UIManager : MonoBehaviour
{
    public static UIManager Instance;

    [SerializeField]
    private GameObject EquipmentChoice_UI;

    [SerializeField]
    private GameObject EquipmentDisplay;

    [SerializeField]
    private GameObject pauseMenu;

    [SerializeField]
    private GameObject HealthBar;

    [SerializeField]
    private GameObject GameOver;

    [SerializeField]
    private GameObject HighScore;

    [SerializeField]
    private GameObject LevelUpSelection;

    [SerializeField]
    private GameObject UpgradesUI;

    private void Awake()
    {
        // The first instance persists across scene loads; later ones destroy themselves, so
        // Instance keeps pointing at the original.
        if (Instance == null)
        {
            DontDestroyOnLoad(this.gameObject);
            Instance = this;
        }
        else
        {
            Destroy(this.gameObject);
            return;
        }
    }

    public GameObject GetGameOverScreen()
    {
        return GameOver;
    }

    public void SetGameOverScreen(GameObject gameOverScreen)
    {
        GameOver = gameOverScreen;
    }

    public GameObject GetHighScoreScreen()
    {
        return HighScore;
    }

    public void SetHighScoreScreen(GameObject highscore)
    {
        this.HighScore = highscore;
    }

    public GameObject GetEquipmentDisplay()
    {
        return EquipmentDisplay;
    }

    public void SetEquipmentDisplay(GameObject display)
    {
        EquipmentDisplay = display;
    }

    public GameObject GetEquipmentWindow()
    {
        return EquipmentChoice_UI;
    }

    public void SetEquipmentSelection(GameObject equipment)
    {
        EquipmentChoice_UI = equipment;
    }

    public GameObject GetPauseMenu()
    {
        return pauseMenu;
    }

    public void SetPauseMenu(GameObject menu)
    {
        pauseMenu = menu;
        // A newly registered pause menu starts hidden and appears only once OnGamePaused runs.
        pauseMenu.SetActive(false);
    }

    public void OnGamePaused()
    {
        // Time scale 0 halts deltaTime-based movement and scaled waits. Player.HandleInput also
        // returns early while the state is Paused, but it checks the pause button first, which
        // lets the game resume.
        Time.timeScale = 0;
        DataManager.Instance.currentState = DataManager.PlayState.Paused;
        pauseMenu.SetActive(true);
    }

    public void OnGameResume()
    {
        // Resuming always sets the state to Playing and the time scale to 1, whatever they were
        // before the pause.
        Time.timeScale = 1;
        DataManager.Instance.currentState = DataManager.PlayState.Playing;
        pauseMenu.SetActive(false);
    }

    public void SetHealthBar(GameObject bar)
    {
        HealthBar = bar;
    }

    public GameObject GetHealthBar()
    {
        return HealthBar;
    }

    public void SetLevelUpSelection(GameObject levelUp)
    {
        LevelUpSelection = levelUp;
    }

    public GameObject GetLevelUpSelection()
    {
        return LevelUpSelection;
    }

    public void SetUpgradesUI(GameObject upgrades)
    {
        UpgradesUI = upgrades;
    }

    public GameObject GetUpgradesUI()
    {
        return UpgradesUI;
    }
}
