/*
 * Each physics step moves this object part of the way toward the player position plus offset, so
 * it follows smoothly.
 */
using UnityEngine;

public class CameraFollow2 : MonoBehaviour
{

    public Transform player;
    public Transform cameraPosition;


    public Vector3 offset = Vector3.zero;
    Transform pTransform = null;

    void Start()
    {
        pTransform = transform;
    }

    void FixedUpdate()
    {

        Vector3 _newPosition = player.position + offset;
        // The factor fixedDeltaTime*5, e.g. 0.1 at 0.02-second steps, closes 10% of the remaining
        // gap per step.
        pTransform.position = Vector3.Lerp(pTransform.position, _newPosition, Time.fixedDeltaTime * 5);
    }


}
