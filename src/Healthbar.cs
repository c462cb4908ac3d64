/*
 * Draws player health as image fill amounts, dividing by 10. A health of 10 gives a full bar, and
 * 7 gives 0.7.
 */
using UnityEngine;
using UnityEngine.UI;

public class Healthbar : MonoBehaviour
{
    [SerializeField] private Health playerHealth;
    [SerializeField] private Image totalhealthBar;
    [SerializeField] private Image currenthealthBar;
   

    private void Start()
    {
        // The total bar is set once at start from the health at that moment. The current bar is
        // updated every frame.
        totalhealthBar.fillAmount = playerHealth.currentHealth / 10;
    }
    private void Update()
    {
        currenthealthBar.fillAmount = playerHealth.currentHealth / 10;
    }

}
