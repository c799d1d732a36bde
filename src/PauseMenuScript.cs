/*
 * Toggles the pause panel this component is on, freezing game time while the panel is shown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenuScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PauseGame()
    {
        if (this.gameObject.activeInHierarchy)
        {
            this.gameObject.SetActive(false);
            // Closing the panel restores normal time flow.
            Time.timeScale = 1;
        }
        else
        {
            // With timeScale at 0, Time.deltaTime is 0, so a running shake would never count down.
            // Zeroing it first lets ShakeBehavior snap the camera back. The Canvas's last child is
            // then hidden.
            GameObject.Find("ShakerCam").GetComponent<ShakeBehavior>().TriggerShake(0);
            GameObject.Find("Canvas").transform.GetChild(GameObject.Find("Canvas").transform.childCount - 1).gameObject.SetActive(false);
            this.gameObject.SetActive(true);
            Time.timeScale = 0;
        }
    }
}
