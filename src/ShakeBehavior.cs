/*
 * Jitters the object's local position around the spot it had when enabled, for a duration set by
 * TriggerShake, then snaps it back to that spot.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ShakeBehavior : MonoBehaviour
{
    private float shakeDuration = 0f;
    private float shakeMagnitude = 0.2f;
    private float dampingSpeed = 1f;
    private Vector3 initialPosition;

    void OnEnable()
    {
        // The rest position is captured again on every enable.
        initialPosition = transform.localPosition;
    }

    private void Start()
    {
        


    }

    void Update()
    {
        if (shakeDuration > 0)
        {
            transform.localPosition = initialPosition + Random.insideUnitSphere * shakeMagnitude;

            // At dampingSpeed 1, TriggerShake(0.5f) shakes for about half a second of scaled game
            // time.
            shakeDuration -= Time.deltaTime * dampingSpeed;
        }
        else
        {
            shakeDuration = 0f;
            transform.localPosition = initialPosition;
        }
        

    }

    public void TriggerShake(float time)
    {
        // Passing 0 ends a shake on the next Update.
        shakeDuration = time;
    }
}
