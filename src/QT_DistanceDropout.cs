/*
 * Holds only settings: a camera and a distance from it, 25 by default.
 */
using UnityEngine;

public class QT_DistanceDropout : MonoBehaviour {
	public Camera CustomCamera;
	public float DistanceFromCamera = 25;
}
