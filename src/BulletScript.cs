/*
 * A bullet that destroys itself when it hits an object tagged Wall; hits on monsters are handled
 * by BasicChase.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour
{
    private void Start()
    {

    }

    private void Update()
    {

    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Wall")
        {
            Destroy(gameObject);
        }
    }
}
