/*
 * Tank health, survival timer and game-over flow. An enemy collision costs one life, shakes the
 * camera and kills that enemy. At zero life, Die hides the controls, shows time, kills and score,
 * saves best score and wave, and offers a revive if a rewarded ad is ready. Revive plays the ad,
 * restores the interface and full life, and grants five seconds of invincibility along with the
 * camera's first child.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class LifeManipulator : MonoBehaviour
{
    public float MaxLife;
    public float Life;

    public Slider LifeBar;
    public GameObject GameOver;
    public Text FinalScore;

    public MainVar MainVar;
    protected bool CanRevive = true;

    public Text TimeSurvived, ZombieKilled;

    public GameObject Upgrade;
    public GameObject ReviveButton;

    /// <summary>
    /// Survival time in three parts, advanced in Update.
    /// </summary>
    private float Second, Minute, Hour;

    protected GameObject JoystickMove, JoystickAim, Score, Slider;

    protected float invincible = 0f;


    private void Start()
    {
        Life = MaxLife;
        LifeBar.value = 1;

        JoystickMove = GameObject.Find("Joystick Move");
        JoystickAim = GameObject.Find("Joystick Aim");
        Score = GameObject.Find("Score");
        Slider = GameObject.Find("Slider");
    }

    private void Update()
    {
        Second += Time.deltaTime;
        // When seconds roll over, they reset to zero and any fraction past 60 is dropped.
        if (Second >= 60)
        {
            Minute += 1;
            Second = 0;
            if (Minute >= 60)
            {
                Hour += 1;
                Minute = 0;
            }
        }

        // While invincible, life is refilled every frame, so damage taken in that time is undone
        // on the next frame.
        if (invincible > 0)
        {
            invincible -= Time.deltaTime;
            LifeReset();
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Enemy")
        {
            Life--;

            GameObject.Find("ShakerCam").GetComponent<ShakeBehavior>().TriggerShake(.5f);
            collision.gameObject.GetComponent<BasicChase>().Kill();
            LifeBar.value = Life / MaxLife;
        }
        // This check runs on every collision, not only on enemy hits.
        if (Life <= 0f)
        {
            Die();
        }
    }

    public void LifeReset()
    {
        Life = MaxLife;
        LifeBar.value = 1;
    }

    public void UpdateLife()
    {
        LifeBar.value = (Life / MaxLife);
    }

    public void Die()
    {
        // Seconds are truncated and nothing is zero-padded, so 1 hour, 5 minutes and 7.8 seconds
        // shows as 1:5:7.
        int tempSecond = (int)Second;

        GameObject.Find("ShakerCam").GetComponent<ShakeBehavior>().TriggerShake(0);
        JoystickMove.SetActive(false);
        JoystickAim.SetActive(false);
        Score.SetActive(false);
        Slider.SetActive(false);
        GameObject.Find("Main Camera").GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
        TimeSurvived.text = Hour + ":" + Minute + ":" + tempSecond;
        ZombieKilled.text = MainVar.MonsterKilled.ToString();

        if (MainVar.Score > MainVar.BestScore)
        {
            MainVar.BestScore = MainVar.Score;
        }

        // The best score is written even when it has not changed.
        PlayerPrefs.SetInt("Score", MainVar.BestScore);

        if (PlayerPrefs.GetInt("BestWave") < GameObject.Find("Spawner").GetComponent<Spawner>().Wave)
        {
            PlayerPrefs.SetInt("BestWave", GameObject.Find("Spawner").GetComponent<Spawner>().Wave);
        }

        FinalScore.text = MainVar.Score.ToString();
        GameOver.SetActive(true);

        // Revive clears CanRevive, so after one revive the button no longer appears.
        if (Advertisement.IsReady("rewardedVideo") && CanRevive)
        {
            ReviveButton.SetActive(true);
        }
        else
        {
            ReviveButton.SetActive(false);
        }
        GetComponent<Trace>().BaseTank.SetActive(false);
        GetComponent<Trace>().Gun.SetActive(false);
    }

    public void Revive()
    {
        // If no ad is ready, nothing happens and the game-over screen stays.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            Advertisement.Show("rewardedVideo");
            JoystickMove.SetActive(true);
            JoystickAim.SetActive(true);
            Score.SetActive(true);
            Slider.SetActive(true);
            GameOver.SetActive(false);
            GetComponent<Trace>().BaseTank.SetActive(true);
            LifeReset();
            GetComponent<Trace>().Gun.SetActive(true);
            CanRevive = false;

            GameObject.Find("Main Camera").transform.GetChild(0).gameObject.SetActive(true);
            GameObject.Find("Main Camera").transform.GetChild(0).gameObject.GetComponent<LifeTime>().Life = 5;
            // Five seconds of invincibility match the five-second Life given to the camera's first
            // child above.
            invincible = 5;

        }
    }

}
