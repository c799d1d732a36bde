using UnityEngine;
using UnityEngine.UI;

public class SetCoinsText : MonoBehaviour
{
    public Text CoinText;
    public MainVar MainVar;

    // Start is called before the first frame update
    void Start()
    {
        // Load the saved coins into the shared asset so purchases can compare against them.
        MainVar.coins = PlayerPrefs.GetInt("Coins");
    }

    // Update is called once per frame
    void Update()
    {
        // Refreshes every frame from PlayerPrefs, so the label follows any saved change.
        UpCoinText();
    }

    public void UpCoinText()
    {
        CoinText.text = PlayerPrefs.GetInt("Coins").ToString();
    }

    public void Cheat()
    {
        MainVar.coins += 500;
        PlayerPrefs.SetInt("Coins", MainVar.coins);
        UpCoinText();
    }
}
