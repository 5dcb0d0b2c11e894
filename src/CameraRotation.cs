/*
 * While the left mouse button is held, the camera's yaw drifts in the horizontal drag direction,
 * and on release it eases back to the starting yaw. The spotlight keeps aiming at target. On a
 * click, rays from three cameras are tested in order, and only a hit on the main camera's mask
 * opens customisation for the hit object through MainMenuState.
 */
using UnityEngine;

public class CameraRotation : MonoBehaviour {

    public float speed = 100f;
    public Transform spotLight;
    public Transform target;

    private float rotY;
    private float rotYOrigPos;
    private Vector3 startPosition;
    public Camera nguiCam;
    public Camera preload;

	// Use this for initialization
	void Start () {
	    rotY = transform.rotation.eulerAngles.y;
        rotYOrigPos = rotY;
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonDown(0))
        {
            startPosition = Input.mousePosition;
        }
        if (Input.GetMouseButton(0))
        {
            // Only the direction of the drag counts, not its length: normalized x lies in −1..1,
            // so at speed 100 the target yaw moves at most 100 degrees per second.
            Vector3 direction = (Input.mousePosition - startPosition).normalized;
            rotY += Time.deltaTime * direction.x * speed;
        }

        else
        {
            rotY = rotYOrigPos;
        }
        Vector3 newRot = transform.rotation.eulerAngles;
        newRot.y = rotY;
        Quaternion endRotation = Quaternion.Euler(newRot);

        // Dampen towards the target rotation
        transform.rotation = Quaternion.Lerp(transform.rotation, endRotation, Time.deltaTime);

        spotLight.LookAt(target);

        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit hit;
            int whatToHit = (1 << 9);
            int whatToHit2 = (1 << 5);
                        nguiCam = UICamera.currentCamera;
            // A hit on the preload camera's layer-18 mask takes the click without any action, so
            // the later tests are skipped.
            if (Physics.Raycast(preload.ScreenPointToRay(Input.mousePosition) ,out hit ,Mathf.Infinity, (1 << 18 )))
            {

            }
            else if (Physics.Raycast(nguiCam.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity, whatToHit2))
            {
                Debug.Log("ngui:" + hit.transform);
            }
            else if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity, whatToHit))
            {
                Debug.Log("ragdollhit:" + hit.transform);

                if (hit.transform != null)
                {
                    if (MainMenuState.instance != null)
                    {
                        MainMenuState.instance.OnClickCustomize();
                        MainMenuState.instance.Customize(hit.transform);
                    }
                }
            }
        }
	}
}
