using UnityEngine;
using UnityEngine.UI;

public class QuitGame : MonoBehaviour
{
    Button QuitButton;
    // Start is called before the first frame update
    void Start()
    {
        QuitButton = GetComponent<Button>();
        QuitButton.onClick.AddListener(OnClickQuit);
    }

    /// <summary>
    /// Application.Quit has no effect in the editor.
    /// </summary>
    void OnClickQuit()
    {
        Application.Quit();
    }
}
