/*
 * Turns the spike object on or off for BossAttackSpikes and BossMovement, which reach it through a
 * reference found at start.
 */
using UnityEngine;

public class BossSpikeAppearDisappear : MonoBehaviour
{
    /// <summary>
    /// Other objects hold a reference to this component, so it can reactivate its own object even
    /// while that object is inactive.
    /// </summary>
    public void SpikesAppear()
    {
        gameObject.SetActive(true);
    }

    public void SpikesDisappear()
    {
        gameObject.SetActive(false);
    }

}
