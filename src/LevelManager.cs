/*
 * Loads scenes through a persistent singleton and tracks the registered Player across loads.
 * LoadLevel records the current build index as the previous scene, then starts a coroutine that
 * empties pools, waits for any Fade, loads the scene asynchronously, restores the time scale and
 * resets the WaveManager. When a scene finishes loading, build index 0 destroys the registered
 * player, while any other index re-initialises the player's controller if a camera exists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour
{
    public static LevelManager Instance;

    private Scene m_Scene;
    private Player m_CurrentPlayer;
    private int m_PreviousScene;

    void Awake () {
        if (Instance == null)
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }
        // Removing before adding keeps the handler from being subscribed twice.
        SceneManager.sceneLoaded -= OnSceneLoaded;
        SceneManager.sceneLoaded += OnSceneLoaded;
        m_Scene = SceneManager.GetActiveScene();
    }

    private void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    void Start () {
		
	}

    private void Update()
    {
        
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // Store the Scene that has just been loaded
        if(scene.buildIndex == 0)
        {
            // Unity treats a destroyed object as null, so once this destroy completes a new Player
            // passes the GetPlayer() == null check and can register itself.
            if (m_CurrentPlayer)
            {
                Destroy(m_CurrentPlayer.gameObject);
            }
            m_Scene = SceneManager.GetActiveScene();
            return;
        }

        AfterLoad();

        m_Scene = SceneManager.GetActiveScene();
    }

    public Player GetPlayer()
    {
        return m_CurrentPlayer;
    }
    
    public void RegisterPlayer(Player player)
    {
        m_CurrentPlayer = player;
    }



    private void OnGUI()
    {
        GUI.Label(new Rect(5, 5, 3000, 40), "MeatySurvivor Pre-Alpha Build - Version 0.1");
    }
    
    public void LoadLevel(int Index, bool fromSave = false)
    {
        // The build index is read before the load starts, so GetPreviousScene reports the scene
        // being left.
        m_PreviousScene = SceneManager.GetActiveScene().buildIndex;
        LoadLevelAsync(Index, fromSave);
    }
    public void LoadLevel(string scene, bool fromSave = false)
    {
        m_PreviousScene = SceneManager.GetActiveScene().buildIndex;
        LoadLevelAsync(scene, fromSave);
    }

    public void LoadLevelAsync(int Index, bool fromSave = false)
    {
        StartCoroutine(LoadAsynchronously(Index, fromSave));
    }

    public void LoadLevelAsync(string scene, bool fromSave = false)
    {
        StartCoroutine(LoadAsynchronously(scene, fromSave));
    }

    IEnumerator LoadAsynchronously(int Level, bool fromSave = false)
    {
        // Pools are emptied before the fade and load begin. Without a Fade, the load waits one
        // frame, which passes even at timeScale 0, and then starts without fading.
        PoolManager.EmptyPoolsOnLevelChange();
        Fade Fade = FindObjectOfType<Fade>();
        if (!Fade)
        {
            yield return null;
        }
        if (Fade)
        {
            Fade.StartFadeIn();
            // The scene load starts once the fade leaves the GoingToTransparent stage.
            while (Fade.GetStage() == FadeStage.GoingToTransparent)
            {
                yield return null;
            }
        }

        AsyncOperation operation = SceneManager.LoadSceneAsync(Level);

        // Polled each frame; the time scale is set back to 1 only after loading completes, so a
        // time scale of 0 from pausing or game over lasts through the load.
        while (operation.isDone == false)
        {
            yield return null;
        }
        Time.timeScale = 1;
        // Wave counters return to wave 1 on every load; this build-index version, unlike the
        // string version, does not call ResetData.
        WaveManager.Instance.OnLevelReset();
    }

    IEnumerator LoadAsynchronously(string Level, bool fromSave = false)
    {
        PoolManager.EmptyPoolsOnLevelChange();
        Fade Fade = FindObjectOfType<Fade>();
        if (!Fade)
        {
            yield return null;
        }
        if (Fade)
        {
            Fade.StartFadeIn();
            while (Fade.GetStage() == FadeStage.GoingToTransparent)
            {
                yield return null;
            }
        }

        AsyncOperation operation = SceneManager.LoadSceneAsync(Level);

        while (operation.isDone == false)
        {
            yield return null;
        }
        Time.timeScale = 1;
        DataManager.Instance.ResetData();
        WaveManager.Instance.OnLevelReset();
    }
     
    /*
     * Called after a level has been completely loaded.
     */
    void AfterLoad()
    {
        AfterLoadSetup();
    }

    void AfterLoadSetup()
    {
        SetNewCameraToPlayer();
    }

    void SetNewCameraToPlayer()
    {
        if(FindObjectOfType<Camera>() != null && m_CurrentPlayer != null)
        {
            m_CurrentPlayer.GetPlayerController().Init(m_CurrentPlayer);
        }
    }

    /*
     * Getters and Setters below:
     */

    public int GetCurrentSceneNum()
    {
        return SceneManager.GetActiveScene().buildIndex;
    }

    public string GetCurrentSceneName()
    {
        return SceneManager.GetActiveScene().name;
    }

    public void RestartLevel()
    {
        // Reloads high scores from save slot 0, clears the run's data and forgets the player so
        // the reloaded scene's Player can register itself. It then reloads the active scene by
        // build index, and time stays frozen until the load sets it to 1.
        Time.timeScale = 0;
        DataManager.Instance.LoadData(SaveSystem.LoadPlayerData(0));
        DataManager.Instance.ResetData();
        m_CurrentPlayer = null;
        Time.timeScale = 0;
        LoadLevel(SceneManager.GetActiveScene().buildIndex, false);
    }

    public int GetPreviousScene()
    {
        return m_PreviousScene;
    }
}
