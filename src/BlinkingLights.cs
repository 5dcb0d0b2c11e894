/*
 * Blinks either a UI2DSprite's alpha (splash mode) or a renderer's shared material alpha, at
 * random intervals driven by Time.time. Splash mode flips between fully hidden and fully shown and
 * stops after six ticks. The other mode keeps alternating between a dim 0.1 and full alpha, with
 * long lit spells and short dim ones.
 */
using UnityEngine;

public class BlinkingLights : MonoBehaviour
{
    public bool isSplash = true;
    public Vector2 blinkInterval;
    public bool withLerp;

    private Light pointLight;

    private float time = 0;
    private float tInterval = 0;
    private float maxLight = 0;
    private float minLight = 0;
    private float randLight = 0;
    private int count = 0;

    // Use this for initialization
    void Start()
    {
        // The first tick waits 2 to 2.5 seconds.
        tInterval = Random.Range(2f, 2.5f);
    }

    // Update is called once per frame
    void Update()
    {
        if (isSplash)
        {
            if(time + tInterval < Time.time)
            {              
                Color c = gameObject.GetComponent<UI2DSprite>().color;    
                count++;
                if (!withLerp)
                {
                    // When withLerp is set, alpha is left untouched, but the timer and tick count
                    // still run. Alpha becomes 0 only from exactly 1, and any other value becomes
                    // 1.
                    c.a = c.a == 1 ? 0 : 1;
                }
                // From the sixth tick on, the 100-second wait effectively ends the blinking.
                if(count >= 6)
                {
                    tInterval = 100;
                } 
                else
                {
                    // Shown sprites wait 0 to 0.5 s, hidden ones 0 to 0.3 s.
                    tInterval = c.a > 0 ?  Random.Range(0, 0.5f) : Random.Range(0, 0.3f);                   
                }            
                
                gameObject.GetComponent<UI2DSprite>().color = c;
                time = Time.time;
                Debug.Log("randLight" + randLight);
            }

        } else {
            if (time + tInterval < Time.time)
            {
                // sharedMaterial is edited, so the change reaches every renderer using this
                // material.
                Color materialColor = gameObject.GetComponent<Renderer>().sharedMaterial.color;


                if (!withLerp)
                {
                    materialColor.a = materialColor.a == 1 ? 0.1f : 1;
                }
                // Lit spells last 4 to 6 s and dim spells 0 to 1.2 s.
                tInterval = materialColor.a > 0.1f ? Random.Range(4f, 6) : Random.Range(0f, 1.2f);

                gameObject.GetComponent<Renderer>().sharedMaterial.color = materialColor;

                time = Time.time;
                Debug.Log("randLight" + randLight);
            }
        }
        
    }
}
