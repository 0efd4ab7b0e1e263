/*
 * On a click of the Button on this object, it shows BackToThis and hides ThisGameobject, swapping
 * one panel for another.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackButton : MonoBehaviour
{
    [SerializeField]
    GameObject BackToThis;
    [SerializeField]
    GameObject ThisGameobject;

    private Button Back;

    private void Start()
    {
        Back = GetComponent<Button>();
        Back.onClick.AddListener(OnClickBack);
    }
    void OnClickBack()
    {
        BackToThis.SetActive(true);
        ThisGameobject.SetActive(false);
    }
}
