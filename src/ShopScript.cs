using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ShopScript : MonoBehaviour
{
    public GameObject[] TankUIList;
    // Start is called before the first frame update
    void Start()
    {
        

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OpenShop(bool open)
    {
        gameObject.SetActive(open);
        // Closing turns the Animator back on; StopAnim turns it off again, presumably from an
        // animation event.
        if(open == false)
        {
            gameObject.GetComponent<Animator>().enabled = true;
        }
    }

    public void StopAnim()
    {
        gameObject.GetComponent<Animator>().enabled = false;
    }

    public void StartGame()
    { 
        SceneManager.LoadScene("Game");
    }
}
