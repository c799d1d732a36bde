/*
 * Small public methods for animation events: they hide the object, stop its animator, refresh the
 * spawner's wave text, show the tank's upgrade panel, or freeze game time.
 */
using UnityEngine;

public class AnimEvent : MonoBehaviour
{
    private void Start()
    {

    }

    private void Update()
    {
    }

    public void UnEnable()
    {
        gameObject.SetActive(false);
    }

    public void UnEnableAnimator()
    {
        GetComponent<Animator>().enabled = false;
    }

    public void UpdateWave()
    {
        GameObject.Find("Spawner").GetComponent<Spawner>().WaveText();
    }

    public void WaveTen()
    {
        // Only waves that are multiples of ten, such as 10 or 20, show the upgrade panel.
        if (GameObject.Find("Spawner").GetComponent<Spawner>().Wave % 10 == 0)
        {
            GameObject.Find("Tank").GetComponent<LifeManipulator>().Upgrade.SetActive(true);
        }
    }

    public void StopTime()
    {
        Time.timeScale = 0;
    }
}
