using UnityEngine;
using UnityEngine.UI;

public class SetScoreText : MonoBehaviour
{
    public Text ScoreText;
    public MainVar MainVar;
    // Start is called before the first frame update
    void Start()
    {
        UpScoreText();
        // "Score" holds the best score; the label shows the same saved value, not the current run.
        MainVar.BestScore = PlayerPrefs.GetInt("Score");
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void UpScoreText()
    {
        ScoreText.text = PlayerPrefs.GetInt("Score").ToString();
    }
}
