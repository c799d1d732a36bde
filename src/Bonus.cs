/*
 * A pickup that acts once when an object tagged Player enters its trigger, then destroys itself.
 * Depending on BonusType, it refills the tank's life, adds 10 saved coins, clears all monsters,
 * starts the rapid-fire period in Controls, or restarts the camera's first child for 15 seconds.
 */
using UnityEngine;

public class Bonus : MonoBehaviour
{
    public enum Type
    {
        Repair,
        Coins,
        Bomb,
        SpeedFire,
        Protector
    }

    public Type BonusType;
    protected MainVar MainVar;

    public GameObject BombUi;

    private void Start()
    {
        MainVar = GameObject.Find("Main Camera").GetComponent<Controls>().MainVar;
    }

    private void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            if (BonusType == Type.Repair)
            {
                collision.GetComponent<LifeManipulator>().LifeReset();
            }
            else
            if (BonusType == Type.Coins)
            {
                MainVar.coins += 10;
                PlayerPrefs.SetInt("Coins", MainVar.coins);
            }
            else
            if (BonusType == Type.Bomb)
            {
                BombAction();
            }
            else
            if (BonusType == Type.SpeedFire)
            {
                GameObject.Find("Main Camera").GetComponent<Controls>().ActiveBonus();
            }
            else
            if (BonusType == Type.Protector)
            {
                // Turning the child off and on restarts it, and its LifeTime is set to 15 so it
                // lasts that long.
                GameObject.Find("Main Camera").transform.GetChild(0).gameObject.SetActive(false);
                GameObject.Find("Main Camera").transform.GetChild(0).gameObject.GetComponent<LifeTime>().Life = 15;
                GameObject.Find("Main Camera").transform.GetChild(0).gameObject.SetActive(true);
            }

            Destroy(gameObject);
        }
    }

    private void BombAction()
    {
        GameObject Spawner = GameObject.Find("Spawner");

        float spawnTime = Spawner.GetComponent<Spawner>().SpawnTime;
        // A huge spawn interval holds back new monsters while the existing ones are killed, and
        // the saved value is put back at the end.
        Spawner.GetComponent<Spawner>().SpawnTime = 10000;

        // Switching the canvas's last child off and on restarts it.
        GameObject.Find("Canvas").transform.GetChild(GameObject.Find("Canvas").transform.childCount - 1).gameObject.SetActive(false);
        GameObject.Find("Canvas").transform.GetChild(GameObject.Find("Canvas").transform.childCount - 1).gameObject.SetActive(true);

        GameObject.Find("ShakerCam").GetComponent<ShakeBehavior>().TriggerShake(1);

        Spawner.GetComponent<Spawner>().WaitBetweenWave = 3f;
        int c = 0;
        // Destroy is deferred, so child indices do not shift during the loop, and each Kill lowers
        // MonsterCount until the loop ends.
        while (MainVar.MonsterCount > 0)
        {
            if (Spawner.transform.GetChild(c))
            {
                Spawner.transform.GetChild(c).GetComponent<BasicChase>().Kill();
            }

            c++;
        }
        Spawner.GetComponent<Spawner>().SpawnTime = spawnTime;

    }

}
