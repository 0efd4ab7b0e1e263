/*
 * Game over panel that registers with UIManager and hides itself in Start, shows the final score
 * when SetText runs, and exposes the name input field.
 */
using TMPro;
using UnityEngine;

public class UI_GameOverScreen : MonoBehaviour
{
    [SerializeField]
    TextMeshProUGUI ScoreText;

    [SerializeField]
    TMP_InputField field;
    // Start is called before the first frame update
    void Start()
    {
        UIManager.Instance.SetGameOverScreen(gameObject);
        gameObject.SetActive(false);
    }

    public void SetText()
    {
        ScoreText.text = DataManager.Instance.FinalScore.ToString();
    }

    public TMP_InputField GetInput()
    {
        return field;
    }
}
