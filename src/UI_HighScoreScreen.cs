/*
 * Registers with UIManager and sets which exit button shows: Back after arriving from the game
 * over screen, Restart after submitting a score.
 */
using UnityEngine;

public class UI_HighScoreScreen : MonoBehaviour
{
    [SerializeField]
    GameObject BackButton;
    [SerializeField]
    GameObject RestartButton;
   
    
    // Start is called before the first frame update
    void Start()
    {
        UIManager.Instance.SetHighScoreScreen(gameObject);
    }

    public void FromGameOverScreen()
    {
        DataManager.Instance.UpdateHighScore();
        BackButton.SetActive(true);
        RestartButton.SetActive(false);
    }

    public void FromSubmitButton()
    {
        BackButton.SetActive(false);
        RestartButton.SetActive(true);
    }
}
