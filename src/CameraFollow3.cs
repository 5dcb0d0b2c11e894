/*
 * Each physics step eases the camera toward the offset, taken in the player's local space, and
 * turns it to face the player. Both moves run at a rate of 5 × fixedDeltaTime.
 */
using UnityEngine;

public class CameraFollow3 : MonoBehaviour {

    public Transform player;
    public Transform cameraPosition;

    public Vector3 offset;
    private Transform pTransform;
    private float xRotation;

    // Use this for initialization
    void Start()
    {
        pTransform = transform;
        xRotation = pTransform.rotation.x;
    }

    void FixedUpdate () {
        Vector3 wantedPosition = player.TransformPoint(offset.x, offset.y, offset.z);
        pTransform.position = Vector3.Lerp(pTransform.position, wantedPosition, Time.fixedDeltaTime * 5);
        
        Quaternion currentRotation = pTransform.rotation;
        Vector3 lookDir = (player.position -pTransform.position).normalized;
        // Zeroing y keeps the camera level, so it turns only about the vertical axis.
        lookDir = new Vector3(lookDir.x, 0, lookDir.z);
        Quaternion wantedRotation = Quaternion.LookRotation(lookDir);
        pTransform.rotation = Quaternion.Slerp(currentRotation, wantedRotation, Time.fixedDeltaTime * 5f);
	}
}
