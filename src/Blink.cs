/*
 * Toggles blinkingObject on and off. The first toggle comes after 0.5 seconds of game time, and
 * each later one after a fresh random wait of 0 to 3 seconds.
 */
using UnityEngine;

public class Blink : MonoBehaviour
{
    public GameObject blinkingObject;

    private float time = 0;
    private float randTime = 0.2f;
    private float tInterval = 0.5f;

    void Update()
    {
        if (time + tInterval < Time.time)
        {
            if (blinkingObject.activeSelf)
            {
                blinkingObject.SetActive(false);
            }
            else
            {
                blinkingObject.SetActive(true);
            }
            tInterval = Random.Range(0f, 3f);
            time = Time.time;
        }
    }
}
