using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Restarting is left entirely to LevelManager.
/// </summary>
public class RestartGame : MonoBehaviour
{
    private Button restartButton;
    // Start is called before the first frame update
    void Start()
    {
        restartButton = GetComponent<Button>();
        restartButton.onClick.AddListener(OnClickRestart);
    }

    void OnClickRestart()
    {
        LevelManager.Instance.RestartLevel();
    }
}
