/*
 * Keeps the health slider and text in step with the player's stats. It refreshes on DataManager's
 * healthChange and heal events, and once shortly after start.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections;

public class UI_HealthBar : MonoBehaviour
{
    [SerializeField]
    TextMeshProUGUI HealthDisplay;

    [SerializeField]
    Slider Sliderbar;

    // Start is called before the first frame update
    void Start()
    {
        UIManager.Instance.SetHealthBar(gameObject);
        DataManager.Instance.healthChange += OnHealthChange;
        DataManager.Instance.heal += OnHealthChange;
        StartCoroutine(LateStart());
    }

    private void OnDestroy()
    {
        DataManager.Instance.healthChange -= OnHealthChange;
        DataManager.Instance.heal -= OnHealthChange;  
    }

    public void OnHealthChange()
    {
        int currentHealth = LevelManager.Instance.GetPlayer().GetCharacter().GetStats().Current_Health;
        int maxHealth = LevelManager.Instance.GetPlayer().GetCharacter().GetStats().Current_Max_Health;

        if(maxHealth != 0)
        {
            // The ratio fills the slider; for example, 30 of 120 health gives 0.25. A zero maximum
            // skips the slider and leaves its old value.
            Sliderbar.value = (float)currentHealth / maxHealth;
        }

        HealthDisplay.text = currentHealth.ToString() + " / " + maxHealth.ToString();
    }

    private IEnumerator LateStart()
    {
        // This wait uses scaled time, so a timeScale of 0 holds back the first refresh.
        yield return new WaitForSeconds(0.1f);
        OnHealthChange();
    }
}
