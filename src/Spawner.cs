/*
 * Spawns monsters in waves just outside the camera view and raises difficulty as waves advance.
 * Update counts down the pause between waves. After that, while the live MonsterCount in MainVar
 * stays under MonsterMax, it places one monster per SpawnTime interval until the wave's quota runs
 * out. Once the quota is spent and MonsterCount is back at zero, it starts the next wave with a
 * larger quota and enables the wave text animator. Waves end only when MonsterCount reaches zero,
 * so whatever removes monsters has to decrement the shared count.
 */
using UnityEngine;
using UnityEngine.UI;

public class Spawner : MonoBehaviour
{
    public GameObject Monster;
    public float SpawnTime = 0.5f;
    protected float SpawnT = 0;

    protected MainVar MainVar;

    public int Wave = 1;
    protected int MonsterThisWave;
    protected int DefMonsterThisWave;
    public float MonsterSpeed;
    public float WaitBetweenWave = 5;

    protected float MinX = -50;
    protected float MaxX = 50;
    protected float MinY =-50;
    protected float MaxY = 50;

    public Text WaveTextObject;

    

    
    // Start is called before the first frame update
    void Start()
    {
        MonsterThisWave = 10;
        DefMonsterThisWave = 10;
        MonsterSpeed = 7;
        MainVar = GameObject.Find("Main Camera").GetComponent<Controls>().MainVar;
        // MainVar is a shared asset, so the live count is cleared when each scene starts.
        MainVar.MonsterCount = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // When the cap is reached or the pause is running, the else branch lowers WaitBetweenWave.
        // This also happens while the cap is full, so the value can drop below zero.
        if(MainVar.MonsterCount < MainVar.MonsterMax && WaitBetweenWave <=0)
        {

            SpawnT -= Time.deltaTime;
            if (SpawnT <= 0 && MonsterThisWave > 0)
            {
                float x = Random.Range(MinX, MaxX);
                float y = Random.Range(MinY, MaxY);

                // A random point in the 100 by 100 square is kept only if its viewport position
                // lies 0.1 to 0.5 screens beyond an edge. If it does not, the timer stays expired
                // and a new point is tried on the next frame.
                Vector3 vector = Camera.main.WorldToViewportPoint(new Vector3(x,y,1));

                if ((vector.x >= 1.1 && vector.x <= 1.5) || (vector.x <= -0.1 && vector.x >= -0.5) || (vector.y >= 1.1 && vector.y <= 1.5) || (vector.y <= -0.1 && vector.y >= -0.5))
                {
                    GameObject _monster = Instantiate(Monster);
                    _monster.transform.position = new Vector3(x, y, 1);
                    // Spawned monsters are parented under this spawner.
                    _monster.transform.parent = this.transform;

                    MainVar.MonsterCount++;
                    MonsterThisWave--;
                    SpawnT = SpawnTime;
                }
            }
            else if(MonsterThisWave <=0 && MainVar.MonsterCount <= 0)
            {
                MainVar.MonsterCount = 0;
                WaitBetweenWave = 5;
                Wave++;
                // The quota grows by Wave/2 using integer division. Starting from 10, wave 2 gets
                // 11, wave 3 gets 12 and wave 4 gets 14.
                MonsterThisWave = DefMonsterThisWave + (Wave / 2);
                DefMonsterThisWave = MonsterThisWave;

                // The checks run in order, so a wave like 30 only lowers SpawnTime. Speed rises by
                // 2 on multiples of 10 that are not multiples of 15, and by 1 on other multiples
                // of 5, while it is under 10. With the default SpawnTime of 0.5, only the first
                // such wave lowers it, to about 0.4.
                if (Wave % 15 == 0)
                {
                    if (SpawnTime >= 0.5f)
                    {
                        SpawnTime = SpawnTime - 0.1f;
                    }
                }
                else if (Wave % 10 == 0)
                {
                    if (MonsterSpeed < 10)
                    {
                        MonsterSpeed = MonsterSpeed + 2;
                    }
                }
                else if (Wave % 5 == 0 && MonsterSpeed < 10)
                {
                    MonsterSpeed++;
                }

                WaveTextObject.GetComponent<Animator>().enabled = true;
            }
        }
        else
        {
            WaitBetweenWave -= Time.deltaTime;
        }
        
    }


    public void WaveText()
    {
        // Wave has already been incremented by the time the animator is enabled, so this shows the
        // new wave's number.
        WaveTextObject.text = Wave.ToString();
    }
}
