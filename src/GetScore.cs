/*
 * Counts a score Text up toward MainVar.Score by 10 each frame, large and yellow while counting
 * and small and grey once caught up.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetScore : MonoBehaviour
{
    protected Text Score;
    protected MainVar MainVar;

    private void Start()
    {
        Score = GetComponent<Text>();
        MainVar = GameObject.Find("Main Camera").GetComponent<Controls>().MainVar;
    }

    private void Update()
    {
        // The text must already hold a number, because float.Parse throws on anything else.
        if (float.Parse(Score.text) < MainVar.Score)
        {
            float f = float.Parse(Score.text);
            Score.fontSize = 250;

            Score.color = new Color32(255, 200, 0, 255);
            f += 10;
            Score.text = f.ToString();
        }
        else
        {
            Score.color = new Color32(50, 50, 50, 255);
            Score.fontSize = 150;
        }

    }
}
