using UnityEngine;
using System.Collections;

public class PCollision : MonoBehaviour
{
	PController _pcontroller ;
	
	/// <summary>
	/// Found once by the "Player" tag and then cached.
	/// </summary>
	PController pController{
		get {
			if(_pcontroller == null) {
				_pcontroller = GameObject.FindGameObjectWithTag("Player").GetComponent<PController>();			
			}
			return _pcontroller  ;
		}
	}
	
	/// <summary>
	/// Restores collisions between layers 8 and 16. Restarting it by name on each enemy hit resets
	/// the 1.5 s wait.
	/// </summary>
	IEnumerator EnableAgain() {
		yield return new WaitForSeconds(1.5f);
		Physics.IgnoreLayerCollision(8,16,false);
	}
	
	void OnCollisionEnter(Collision col) {
		// Ignore if not recording
		if(!RecordManager.instance.isRecording) {
			return;
		}
		
		// Every collision pushes back while recording, whatever it hit.
		rigidbody.AddForce(-(Vector3.forward*100),ForceMode.Force);	// Move back the character
		// Do this if human
		if(col.gameObject.CompareTag("Enemy")) {
			// Turns off collisions between layers 8 and 16 until EnableAgain runs.
			Physics.IgnoreLayerCollision(8,16,true);
			StopCoroutine("EnableAgain");
			StartCoroutine("EnableAgain");
			col.gameObject.GetComponent<HumanController>().Hit();
			pController.acceleration = 0f;		// Slowdown the character on collision
			pController.ObstacleCollision(col);	// Call the collision on PController
		}
		
		// Obstacles
		if(col.gameObject.layer == 14) {
			pController.acceleration = 0f;
			pController.ObstacleCollision(col);
		}
		
		// Wall
		if(col.gameObject.layer == 17) {
			pController.Dead();
			col.rigidbody.AddForce(Vector3.forward*100);
		}
	}
	
	void OnCollisionExit(Collision col) {
		// Ignore if not recording
		if(!RecordManager.instance.isRecording) {
			return;
		}
		
		// Do this if human
		if(col.gameObject.CompareTag("Enemy")) {

		}		
	}
}
