/*
 * Mirrors the player's Health into two sliders every frame, and Hide and Show toggle both bars
 * together.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthUI : MonoBehaviour
{
    [SerializeField] private Health _playersHealth;
    [SerializeField] private Slider _healthBar;
    [SerializeField] private Slider _temporaryHealthBar;
    
    private void Start()
    {
        // Overrides any value set in the inspector with the Health on the Player object.
        _playersHealth = GameObject.Find("Player").GetComponent<Health>();
    }

    private void Update()
    {
        _healthBar.maxValue = _playersHealth.GetMaxHealth();
        _healthBar.value = _playersHealth.GetCurrentHealth();
        
        // Both bars use max health as their range, so temporary health is drawn on the same scale
        // as current health.
        _temporaryHealthBar.maxValue = _playersHealth.GetMaxHealth();
        _temporaryHealthBar.value = _playersHealth.GetTemporaryHealth();
    }

    public void Hide()
    {
        _healthBar.gameObject.SetActive(false);
        _temporaryHealthBar.gameObject.SetActive(false);
    }
    
    public void Show()
    {
        _healthBar.gameObject.SetActive(true);
        _temporaryHealthBar.gameObject.SetActive(true);
    }
}
