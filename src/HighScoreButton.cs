using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Opens the high-score table from the game-over screen in view-only mode.
/// </summary>
public class HighScoreButton : MonoBehaviour
{
    Button OpenHighScore;
    // Start is called before the first frame update
    void Start()
    {
        OpenHighScore = GetComponent<Button>();
        OpenHighScore.onClick.AddListener(OnClickOpenHighScore);
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    public void OnClickOpenHighScore()
    {
        // Activated before FromGameOverScreen is called and before the game-over screen is hidden.
        UIManager.Instance.GetHighScoreScreen().SetActive(true);
        UIManager.Instance.GetHighScoreScreen().GetComponent<UI_HighScoreScreen>().FromGameOverScreen();
        UIManager.Instance.GetGameOverScreen().SetActive(false);
       
    }
}
