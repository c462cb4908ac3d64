using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Mirrors the boss's current health on a UI slider every frame.
/// </summary>
public class BossHealth : MonoBehaviour
{
    [SerializeField] BossHealthBar bossHealth;
    public Image fillImage;

    Slider slider;
    float fillValue;

    private void Start()
    {
        slider = GetComponent<Slider>();
    }

    void Update()
    {
        // Hides the fill image at the minimum so an empty bar shows no sliver.
        if (slider.value <= slider.minValue) fillImage.enabled = false;
        if (slider.value > slider.minValue && fillImage.enabled == false) fillImage.enabled = true;

        // Integer division by 1 leaves the health value unchanged.
        fillValue = bossHealth.currentHealth / 1;
        slider.value = fillValue;
    }
}
