using UnityEngine;

public class Protector : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Any object tagged Enemy that enters this trigger is killed; it must carry a BasicChase
    /// component.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Enemy")
        {
            collision.GetComponent<BasicChase>().Kill();
            
        }


    }
}
