/*
 * UI object that hides itself at start and is turned on again through BossHealthAppears.
 */
using UnityEngine;

public class BossHealthAppear : MonoBehaviour
{
    private void Start()
    {
        gameObject.SetActive(false);
    }

    public void BossHealthAppears()
    {
        gameObject.SetActive(true);
    }
}
