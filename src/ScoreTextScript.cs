/*
 * Floating score text that rises one unit per second and fades from opaque white to transparent
 * over fadeTime seconds, then destroys itself.
 */
using UnityEngine;

public class ScoreTextScript : MonoBehaviour {
	
	private float startTime;
	public float fadeTime = 1.0f;
	
	void Start () {
		startTime = Time.time;
	}
	
	
	void Update () {
        transform.Translate(0f, Time.deltaTime * 1f , 0f);
		
		float textFade = 1.0f - (Time.time - startTime) / fadeTime;
	
		gameObject.GetComponent<TextMesh>().color = new Color(1f, 1f, 1f, textFade);

        if (textFade <= 0f)
        {
            Destroy(gameObject);
        }
    }
}
