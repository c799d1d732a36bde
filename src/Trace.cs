using UnityEngine;

public class Trace : MonoBehaviour
{
    /// <summary>
    /// A trail mark is spawned about every 15 ms, which is at most one per frame at normal frame
    /// rates.
    /// </summary>
    protected float TraceTime = 0.015f;

    public GameObject TraceObject;
    public GameObject BaseTank;
    public GameObject Gun;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        TraceTime -= Time.deltaTime;

        if(TraceTime <= 0)
        {
            TraceTime = 0.015f;
            GameObject _trace = Instantiate(TraceObject);
            _trace.transform.position = Gun.transform.position;
            // The mark takes the hull's rotation while sitting at the gun's position.
            _trace.transform.rotation = BaseTank.transform.rotation;
        }
    }


}
