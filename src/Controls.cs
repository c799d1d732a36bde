/*
 * Tank input. Each frame, while an object named Tank exists, it saves the four settings toggles,
 * moves the body from the Move joystick and aims the gun from the Aim joystick. It fires on a
 * cooldown, every frame in auto-shoot mode or only while aiming otherwise. ActiveBonus starts ten
 * seconds of firing at half the default interval. Start loads saved settings and the selected
 * tank's animations, then resets score and kill count.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Controls : MonoBehaviour
{
    public Joystick Move;
    public Joystick Aim;

    public GameObject BaseTank;
    public GameObject Gun;

    public Camera MainCam;

    public MainVar MainVar;

    public float Speed = 20f;
    protected float ShootCooldown = 0.5f;
    public float ShootCooldownDefault = 0.5f;

    public bool Bonus = false;
    protected float TimeBonus = 10f;
    protected float ShootCoolBonus = 0.25f;

    public bool AutoShoot = true;
    public Toggle AutoShootUI, LaserUI, Music, Sound;

    private void Start()
    {

        // Settings are saved as 1 for on and -1 for off, so 0 means nothing has been saved yet and
        // the toggle keeps its Inspector state.
        if (PlayerPrefs.GetInt("AutoShoot") != 0)
        {
            AutoShootUI.isOn = PlayerPrefs.GetInt("AutoShoot") == 1;
        }

        if (PlayerPrefs.GetInt("Laser") != 0)
        {
            LaserUI.isOn = PlayerPrefs.GetInt("Laser") == 1;
        }

        if (PlayerPrefs.GetInt("Music") != 0)
        {
            Music.isOn = PlayerPrefs.GetInt("Music") == 1;
        }

        if (PlayerPrefs.GetInt("Sound") != 0)
        {
            Sound.isOn = PlayerPrefs.GetInt("Sound") == 1;
        }


        BaseTank.GetComponent<Animator>().runtimeAnimatorController = MainVar.TankList[PlayerPrefs.GetInt("Selected")].TankBaseAnim;
        Gun.GetComponent<Animator>().runtimeAnimatorController = MainVar.TankList[PlayerPrefs.GetInt("Selected")].TankGunAnim;
        MainCam = GetComponent<Camera>();

        MainVar.Score = 0;
        MainVar.MonsterKilled = 0;
    }

    private void Update()
    {
        if (GameObject.Find("Tank"))
        {

            // AutoShoot is saved from the field, which AutoShootToggle flips, while the other
            // three settings are read from their toggles.
            if (AutoShoot)
            {
                PlayerPrefs.SetInt("AutoShoot", 1);
            }
            else
            {
                PlayerPrefs.SetInt("AutoShoot", -1);
            }

            if (LaserUI.isOn)
            {
                PlayerPrefs.SetInt("Laser", 1);
            }
            else
            {
                PlayerPrefs.SetInt("Laser", -1);
            }

            if (Music.isOn)
            {
                PlayerPrefs.SetInt("Music", 1);
            }
            else
            {
                PlayerPrefs.SetInt("Music", -1);
            }

            if (Sound.isOn)
            {
                PlayerPrefs.SetInt("Sound", 1);
            }
            else
            {
                PlayerPrefs.SetInt("Sound", -1);
            }

            MovementControls();
            // The normal cooldown keeps counting down even while the bonus is firing or the gun is
            // idle.
            ShootCooldown -= Time.deltaTime;
            AimControls();

            if (AutoShoot)
            {
                ShootCool();
            }

        }
    }

    public void ShootCool()
    {
        if (Bonus)
        {
            TimeBonus -= Time.deltaTime;
            ShootCoolBonus -= Time.deltaTime;
            if (ShootCoolBonus <= 0f)
            {
                // During the bonus the interval is half the default, so a default of 0.5 gives a
                // shot every 0.25 seconds.
                ShootCoolBonus = ShootCooldownDefault / 2;
                Gun.GetComponent<Shoot>().Shooting();
            }
            if (TimeBonus <= 0f)
            {
                Bonus = false;
            }
        }
        else if (ShootCooldown <= 0f)
        {
            ShootCooldown = ShootCooldownDefault;
            Gun.GetComponent<Shoot>().Shooting();
        }
    }

    public void AutoShootToggle()
    {
        AutoShoot = !AutoShoot;
    }

    protected void MovementControls()
    {
        Rigidbody2D r2d = GetComponent<Rigidbody2D>();
        // A dead zone of 0.1 on each axis ignores small stick movement and stops the tank.
        if (Move.Horizontal >= 0.1f || Move.Vertical >= 0.1f || Move.Horizontal <= -0.1f || Move.Vertical <= -0.1f)
        {
            r2d.velocity = new Vector2(Move.Horizontal * Speed, Move.Vertical * Speed);
            float angle = Mathf.Atan2(-Move.Horizontal, Move.Vertical);
            // Atan2(-x, y) is 0 for straight up, and 57 roughly converts radians to degrees; for
            // example, stick right (1, 0) gives about -1.571 radians, or about -89.5 degrees.
            BaseTank.transform.rotation = Quaternion.Euler(0f, 0f, angle * 57f);
        }
        else
        {
            r2d.velocity = new Vector2(0, 0);
        }
    }

    protected void AimControls()
    {
        // The aim dead zone of 0.2 is wider than the movement one, and the gun keeps its last
        // angle when the stick is released.
        if (Aim.Horizontal >= 0.2f || Aim.Vertical >= 0.2f || Aim.Horizontal <= -0.2f || Aim.Vertical <= -0.2f)
        {
            float angle = Mathf.Atan2(-Aim.Horizontal, Aim.Vertical);
            Gun.transform.rotation = Quaternion.Euler(0f, 0f, angle * 57f);
            if (!AutoShoot)
            {
                ShootCool();
            }
        }
    }

    public void Retry()
    {
        SceneManager.LoadScene("Game");
    }

    public void Menu()
    {
        SceneManager.LoadScene("Menu");
    }

    /// <summary>
    /// Only the remaining time is reset; ShootCoolBonus carries over from any earlier bonus.
    /// </summary>
    public void ActiveBonus()
    {
        Bonus = true;
        TimeBonus = 10;
    }
}
