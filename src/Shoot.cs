/*
 * Fires the bullet prefab of the currently selected tank from the shared "BulletDefaultPos" point,
 * facing the same way as this object. Each shot adds to the score and optionally plays a sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shoot : MonoBehaviour
{
    protected GameObject BulletDefaultPos;
    public float BulletSpeed = 50;
    protected MainVar MainVar;

    protected GameObject Main;

    // Start is called before the first frame update
    void Start()
    {
        BulletDefaultPos = GameObject.Find("BulletDefaultPos");
        // Both MainVar and the camera rigidbody come from the object named "Main Camera".
        MainVar = GameObject.Find("Main Camera").GetComponent<Controls>().MainVar;
        Main = GameObject.Find("Main Camera");
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Shooting()
    {
        // The saved "Selected" index picks the TankScriptable in TankList, so it must be within
        // the range of that array.
        GameObject _bullet = Instantiate(MainVar.TankList[PlayerPrefs.GetInt("Selected")].Bullet);
        _bullet.transform.position = BulletDefaultPos.transform.position;
        _bullet.transform.rotation = transform.rotation;

        // Every shot adds 10 to the score, whether or not it hits.
        MainVar.Score += 10;

        // Sound plays only when the "Sound" preference is exactly 1.
        if(PlayerPrefs.GetInt("Sound") ==1)
        {
            GetComponent<AudioSource>().Play();
        }
        
        // Bullet velocity is its up direction times BulletSpeed, plus the camera rigidbody's
        // velocity. For example, up (0,1), speed 50 and camera velocity (2,0) give (2,50).
        _bullet.GetComponent<Rigidbody2D>().velocity = new Vector2(_bullet.transform.up.x * BulletSpeed + Main.GetComponent<Rigidbody2D>().velocity.x, _bullet.transform.up.y * BulletSpeed + Main.GetComponent<Rigidbody2D>().velocity.y);

    }
}
