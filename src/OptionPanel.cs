/*
 * Exposes the Image, Button and TextMeshPro text of the three child objects of one equipment
 * choice panel, looked up with GetComponent on each call.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class OptionPanel : MonoBehaviour
{
    [SerializeField]
    GameObject ImagePanel;
    [SerializeField]
    GameObject ButtonPanel;
    [SerializeField]
    GameObject TextDiscriptionBox;

    public Image GetImage()
    {
        return ImagePanel.GetComponent<Image>();
    }

    public Button GetButton()
    {
        return ButtonPanel.GetComponent<Button>();
    }

    public TextMeshProUGUI GetDiscriptionBox()
    {
        return TextDiscriptionBox.GetComponent<TextMeshProUGUI>();
    }    
}
