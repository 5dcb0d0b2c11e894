/*
 * Keeps every child rigidbody kinematic from Start so the Animator drives the body. Pressing Space
 * turns the Animator off and hands the bones to physics.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RagdollScript : MonoBehaviour {

    void SetKinematic(bool newValue)
    {
        Rigidbody[] bodies = GetComponentsInChildren<Rigidbody>();

        foreach (Rigidbody rb in bodies)
        {
            rb.isKinematic = newValue;
        }
    }

	// Use this for initialization
	void Start () {
        SetKinematic(true);
	}

    IEnumerator EnableRagdoll()
    {
        // Waits for the next physics step before releasing the bodies.
        yield return new WaitForFixedUpdate();
        SetKinematic(false);

        GetComponent<Animator>().enabled = false;
    }
	

	// Update is called once per frame
	void Update () {
	
		if(Input.GetKeyDown(KeyCode.Space)){
            GetComponent<Animator>().enabled = false;
            SetKinematic(false);
        }
	}
}
