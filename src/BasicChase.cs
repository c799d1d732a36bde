/*
 * A chasing monster. Each frame it turns toward the object named ShakerCam, and each physics step
 * it moves along that facing at the spawner's monster speed. Bullet hits lower its life. At zero
 * life, Kill spawns blood, may drop a bonus, destroys the monster and updates the shared counters
 * in MainVar.
 */
using UnityEngine;

public class BasicChase : MonoBehaviour
{

    public GameObject Target;
    public Rigidbody2D rb;
    public GameObject Blood;
    public float Speed;
    public int life;
    protected MainVar MainVar;

    public int ChanceLoot;
    public GameObject[] Bonus;

    public AudioClip[] soundList;

    private bool dead;

    private void Start()
    {
        // Any Speed set in the Inspector is replaced here by the spawner's value.
        Speed = GameObject.Find("Spawner").GetComponent<Spawner>().MonsterSpeed;
        Target = GameObject.Find("ShakerCam");
        MainVar = GameObject.Find("Main Camera").GetComponent<Controls>().MainVar;

        GetComponent<AudioSource>().clip = soundList[Random.Range(0, soundList.Length)];

        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            GetComponent<AudioSource>().Play();
        }
    }

    private void Update()
    {
        // The direction is taken between screen positions of target and monster, not world
        // positions.
        Vector3 relativePos = Camera.main.WorldToScreenPoint(Target.transform.position) - Camera.main.WorldToScreenPoint(transform.position);
        float angle = Mathf.Atan2(relativePos.y, relativePos.x) * Mathf.Rad2Deg;
        // Adding 90 degrees turns transform.up directly away from the target, so the -transform.up
        // used in FixedUpdate points at it.
        transform.rotation = Quaternion.AngleAxis(angle + 90, Vector3.forward);
    }
    private void FixedUpdate()
    {
        rb.velocity = -transform.up * Speed;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Bullet")
        {
            Destroy(collision.gameObject);
            life--;

            if (life <= 0)
            {
                Kill();
            }
        }

    }//Collision

    private void SpawnBlood()
    {
        GameObject SpawnBlood;
        SpawnBlood = Instantiate(Blood);

        SpawnBlood.transform.position = transform.position;
        SpawnBlood.transform.rotation = Quaternion.Euler(0f, 0f, Random.Range(0f, 360f));

        if (PlayerPrefs.GetInt("Sound") != 1)
        {
            SpawnBlood.GetComponent<AudioSource>().enabled = false;
        }
    }

    public void Kill()
    {
        // Hits in the same step as the kill find the monster still there; it dies only once.
        if (dead)
        {
            return;
        }
        dead = true;
        SpawnBlood();
        RandomBonus();

        Destroy(gameObject);

        // Destroy takes effect only at the end of the frame, so these counter updates still run.
        MainVar.MonsterCount--;
        MainVar.Score += 100;
        MainVar.MonsterKilled++;

    }

    private void RandomBonus()
    {
        // Random.Range(0, 100) yields 0 to 99, so with ChanceLoot 20 the roll passes on 80 to 99,
        // a 20 percent chance.
        if (Random.Range(0, 100) >= 100 - ChanceLoot)
        {
            GameObject spawningBonus = Instantiate(Bonus[Random.Range(0, Bonus.Length)]);
            spawningBonus.transform.position = transform.position;
        }
    }

}
