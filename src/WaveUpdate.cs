using UnityEngine;

public class WaveUpdate : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // GetInt returns 0 when no best wave has been saved yet.
        GetComponent<UnityEngine.UI.Text>().text = PlayerPrefs.GetInt("BestWave").ToString();
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
