using TMPro;
using UnityEngine;

public class GetHighscoreValue : MonoBehaviour
{
    TextMeshProUGUI textBox;
    // Start is called before the first frame update
    void Start()
    {
        // SetText must not run before Start has cached the text box.
        textBox = GetComponent<TextMeshProUGUI>();
    }

    public void SetText()
    {
        textBox.text = DataManager.Instance.FinalScore.ToString();
    }
}
