using UnityEngine;

public class ResetScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Overwrites the saved coins and best score every time this object starts.
        PlayerPrefs.SetInt("Coins", 100);
        PlayerPrefs.SetInt("Score", 0);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
