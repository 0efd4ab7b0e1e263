using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class Fade : MonoBehaviour
{
    [SerializeField] private FadeStage stage;
    [SerializeField] private float WaitTime;

    protected CanvasGroup m_CanvasGroup;

    void Start()
    {
        m_CanvasGroup = GetComponent<CanvasGroup>();
        // Starts opaque so the scene is hidden until the first fade-out.
        m_CanvasGroup.alpha = 1; //Start fully opaque
        StartCoroutine(FadeOutTimer()); //Fade out after 1 second
    }

    void ObtainVariables()
    {
        if (m_CanvasGroup == null) //Make sure we've got what we need
            m_CanvasGroup = GetComponent<CanvasGroup>();
    }
    [ContextMenu("Fade In")]
    public void StartFadeIn()
    {
        stage = FadeStage.GoingToBlack;
        // Blocks input while a fade is running. Input is released once the fade reaches either
        // end.
        m_CanvasGroup.interactable = true;
        m_CanvasGroup.blocksRaycasts = true;
    }

    [ContextMenu("Fade Out")]
    public void StartFadeOut()
    {
        stage = FadeStage.GoingToTransparent; //Starts the lerping on UI elements
        m_CanvasGroup.interactable = true;
        m_CanvasGroup.blocksRaycasts = true;
    }

    public void StartWait()
    {
        StartCoroutine(WaitTimer()); //Start waiting before fading back into the game
    }

    void Update()
    {
        switch (stage) 
        {
            case FadeStage.GoingToBlack:
                // The alpha changes by one unit per real second, so a full fade takes about one
                // second even when the game is paused.
                if (m_CanvasGroup.alpha <= 1)
                {
                    m_CanvasGroup.alpha += Time.unscaledDeltaTime; //Increase alpha over time
                    if (m_CanvasGroup.alpha >= 1)
                    {
                        stage = FadeStage.Stopped;
                        m_CanvasGroup.interactable = false;
                        m_CanvasGroup.blocksRaycasts = false;
                    }
                }
                break;
            case FadeStage.GoingToTransparent:
                if (m_CanvasGroup.alpha >= 0)
                {
                    m_CanvasGroup.alpha -= Time.unscaledDeltaTime; //Decrease alpha over time
                    if (m_CanvasGroup.alpha <= 0)
                    {
                        stage = FadeStage.Stopped;
                        m_CanvasGroup.interactable = false;
                        m_CanvasGroup.blocksRaycasts = false;
                    }
                }
                break;
            case FadeStage.Waiting:
                break;
            case FadeStage.Stopped:
                break;
        }
    }

    private IEnumerator WaitTimer()
    {
        stage = FadeStage.Waiting;

        // Realtime wait, so this still runs when timeScale is 0.
        yield return new WaitForSecondsRealtime(WaitTime); //If a Fade In occured you want to wait to fade out

        StartFadeOut(); //Start fading out
    }

    private IEnumerator FadeOutTimer()
    {
        yield return new WaitForSecondsRealtime(1); //So all UI elements render to set their alpha before fading out to avoid flashing

        StartFadeOut(); //Start fading out
    }
    public void SetFadeAlpha(float a)
    {
        ObtainVariables();
        // The next line overwrites this with the unclamped value.
        m_CanvasGroup.alpha = Mathf.Clamp01(a); //Set the fade to certain alpha amount
        m_CanvasGroup.alpha = a;
    }

    public FadeStage GetStage()
    {
        return stage;
    }
}
