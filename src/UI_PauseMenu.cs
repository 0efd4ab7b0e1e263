/*
 * Keeps the pause menu's four stat readouts in step with DataManager and wires up its buttons.
 * Start subscribes one setter per stat to DataManager's change events, hooks the button handlers,
 * hands this object to UIManager, then fills every readout once. OnDestroy removes the same four
 * subscriptions. Each setter turns a stat into a whole-number percent string.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UI_PauseMenu : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI AttackText, HasteText, SpeedText, SizeText;

    [SerializeField]
    private Button Controls;

    [SerializeField]
    private Button Credits;

    [SerializeField]
    private Button Back;

    [SerializeField]
    private Button Menu;

    [SerializeField]
    private Button Quit;
    private void Start()
    {
        // Each subscription is removed again in OnDestroy; without that, DataManager's events
        // would keep calling setters on a destroyed menu.
        DataManager.Instance.attackChange += SetAttackText;
        DataManager.Instance.speedChange += SetSpeedText;
        DataManager.Instance.hasteChange += SetHasteText;
        DataManager.Instance.sizeChange += SetSizeText;

        Controls.onClick.AddListener(OnControlClick);
        Credits.onClick.AddListener(OnCreditsClick);
        Back.onClick.AddListener(OnBackClick);
        Menu.onClick.AddListener(OnMenuClick);
        Quit.onClick.AddListener(OnQuitClick);

        // UIManager keeps this GameObject as its pause menu.
        UIManager.Instance.SetPauseMenu(gameObject);
        LateStart();
    }

    private void OnDestroy()
    {
        DataManager.Instance.attackChange -= SetAttackText;
        DataManager.Instance.speedChange -= SetSpeedText;
        DataManager.Instance.hasteChange -= SetHasteText;
        DataManager.Instance.sizeChange -= SetSizeText;
    }

    public void SetAttackText()
    {
        // Bonuses are shown as a percent on Speed's scale: a bonus of 0.25 gives 125 - 99.9 = 25.1,
        // shown as " + 25%". The 0.1 offset makes a bonus of 0 show 0 rather than risk rounding
        // to -1.
        float num = Mathf.Abs((1 + DataManager.Instance.Attack) * 100) - 99.9f;
        string text = " + " + ((int)num).ToString() + "%";

        AttackText.text = text;
    }
    public void SetHasteText()
    {
        // The outer Abs keeps the shown number non-negative, so a bonus of -0.2 gives 20.1 and
        // displays " + 20%".
        float num = Mathf.Abs(Mathf.Abs((1 + DataManager.Instance.Haste) * 100) - 99.9f);
        string text = " + " + ((int)num).ToString() + "%";

        HasteText.text = text;
    }
    public void SetSpeedText()
    {
        // Speed is read as a full multiplier, not a bonus, so 1.5 gives 150 - 99.9 = 50.1, shown
        // as " + 50%", and 1 shows " + 0%".
        float num = Mathf.Abs(DataManager.Instance.Speed * 100) - 99.9f;
        string text = " + " + ((int)num).ToString() + "%";

        SpeedText.text = text;
    }
    public void SetSizeText()
    {
        // Only the x component of Size is shown; a Size.x of 0.5 gives 50.1 and displays " + 50%".
        float num = Mathf.Abs((1 + DataManager.Instance.Size.x) * 100) - 99.9f;
        string text = " + " + ((int)num).ToString() + "%";

        SizeText.text = text;
    }

    /// <summary>
    /// Runs at the end of Start, after the subscriptions, so the readouts are filled before any
    /// change event fires.
    /// </summary>
    void LateStart()
    {
        SetAttackText();
        SetHasteText();
        SetSizeText();
        SetSpeedText();
    }

    void OnControlClick()
    {

    }

    void OnCreditsClick()
    {

    }
    void OnBackClick()
    {
        UIManager.Instance.OnGameResume();
    }

    void OnMenuClick()
    {

    }

    void OnQuitClick()
    {
        // Application.Quit closes a built player and does nothing in the Editor.
        Application.Quit();
    }

}
