/*
 * On a click, records the typed name with the final score, swaps the game over screen for the high
 * score screen, and saves to slot 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class SubmitScoreButton : MonoBehaviour
{
    Button submit;
    [SerializeField]
    UI_GameOverScreen gameOverScreen;
    // Start is called before the first frame update
    void Start()
    {
        submit = GetComponent<Button>();
        submit.onClick.AddListener(OnClickSubmit);
    }


    void OnClickSubmit()
    {
        HighScore newScore = new HighScore(gameOverScreen.GetInput().text,DataManager.Instance.FinalScore);
        UIManager.Instance.GetHighScoreScreen().SetActive(true);
        UIManager.Instance.GetGameOverScreen().SetActive(false);
        // This must run before the save, because SavePlayerData with no data snapshots
        // DataManager's list.
        DataManager.Instance.UpdateHighScore(newScore);
        SaveSystem.SavePlayerData(0);
        UIManager.Instance.GetHighScoreScreen().GetComponent<UI_HighScoreScreen>().FromSubmitButton();
    }
}
