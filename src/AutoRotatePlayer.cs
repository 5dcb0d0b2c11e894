/*
 * Holds a Rotation value set in the inspector and has no behaviour of its own.
 */
using UnityEngine;

public class AutoRotatePlayer : MonoBehaviour {

    public Rotation rotateTo;
}
