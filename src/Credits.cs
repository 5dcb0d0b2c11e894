/*
 * Scrolls the credits upward every frame and, on enable or once world y reaches 3.8, restores the
 * Awake-time local position and clears the parent panel's position and clip offset.
 */
using UnityEngine;

public class Credits : MonoBehaviour {
    public Vector3 targetPos;
    public Vector3 originalPos;

    void Awake(){
        originalPos = transform.localPosition;
    }

    void OnEnable(){
        Reset();
    }

    void Update() {
        if (transform.position.y >= 3.8f) {
            Reset();
        }
        // Moves up deltaTime/6 units per frame, which is one unit every six seconds.
        transform.Translate(0,Time.deltaTime/6,0);
    }

    void Reset(){
        transform.localPosition = originalPos;
        transform.parent.transform.localPosition = Vector3.zero;
        UIPanel parent = transform.parent.GetComponent<UIPanel>();
        parent.clipOffset = Vector2.zero;
        Debug.Log("reposition credits");
    }
}
