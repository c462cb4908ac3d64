/*
 * Keeps a UI slider in step with the boss's current health each frame, and hides the fill image
 * once the slider reaches its minimum.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossHealth : MonoBehaviour
{
    [SerializeField] BossHealthBar bossHealth;
    public Image fillImage;

    Slider slider;

    private void Start()
    {
        slider = GetComponent<Slider>();
    }

    void Update()
    {
        // These checks read the value written on the previous frame, so the fill image turns off
        // or on one frame after the health changes.
        if (slider.value <= slider.minValue) fillImage.enabled = false;
        if (slider.value > slider.minValue && fillImage.enabled == false) fillImage.enabled = true;

        slider.value = bossHealth.currentHealth;
    }
}
