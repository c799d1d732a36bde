/*
 * Counts Life down by frame time and, once it reaches zero, destroys the object if Kill is set or
 * otherwise only deactivates it.
 */
using UnityEngine;

public class LifeTime : MonoBehaviour
{
    public float Life = 3f;
    public bool Kill = true;

    private void Start()
    {

    }

    private void Update()
    {
        Life -= Time.deltaTime;
        if (Life <= 0f)
        {
            if (Kill)
            {
                Destroy(gameObject);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }
}
