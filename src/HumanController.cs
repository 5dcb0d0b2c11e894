using UnityEngine;

/// <summary>
/// Walker that steers around obstacles. It only moves while the game is not paused, the player has
/// not started, and its mesh is visible.
/// </summary>
public class HumanController : AIPathFinder
{
	
	public bool hit = false;
	public GenderType gtype;
	Animator animator;
	AnimatorRecorder animRecorder;
	GameManager _gameManager;
	PController pController;
	float time;
	
	float tStampRaycast = 0;
	float interval = 0.7f;
	SkinnedMeshRenderer skinMR;
	
	protected override void OnStart ()
	{
		skinMR = GetComponentInChildren<SkinnedMeshRenderer>();
		animRecorder = GetComponent<AnimatorRecorder>();
		// Each walker gets its own speed (0.8 to 1.3) and animator speed (0.7 to 1).
		speed = Random.Range(0.8f,1.3f);
		_gameManager = GameManager.instance;
		pController = PController.instance;
		base.OnStart ();
		animator = GetComponent<Animator>();
		animator.speed = Random.Range(0.7f,1f);
	}
	
	protected override void OnUpdate ()
	{		
		// Ignore when the game is on pause
		if (_gameManager.isPaused) {
			return;	
		}
		
		// Ignore when the character is not visible inside the screen
		if(PController.instance.istart || !skinMR.isVisible)
			return;
		
		base.OnUpdate ();
		
		// Deactivate the colliders when being hit
		DetectCollision();
	}
	
	protected override void OnFixedUpdate ()
	{
		// Ignore when the game is on pause
		if (_gameManager.isPaused) {
			cachedAnimator.speed = 0;
			return;	
		}
		
		// Ignore when the character is not visible inside the screen
		if(PController.instance.istart || !skinMR.isVisible)
			return;
		
		base.OnFixedUpdate ();
		
		
		// Activate the animator if the the game is recording and vice versa
		if(!RecordManager.instance.isRecording) {
			// When not recording, animation stops and root motion is off, so the walker holds
			// still.
			cachedAnimator.speed = 0;
			cachedAnimator.applyRootMotion = false;
			return;
		}
		else {
			cachedAnimator.speed = 1;
			cachedAnimator.applyRootMotion = true;
			cachedAnimator.SetFloat("Speed", speed);
			
			
			
			// Control the movement of the character
			if(currentTarget != null) {
				Vector3 localTarget = (currentTarget.position - cachedTransform.position).normalized;
				float distance = (currentTarget.position - cachedTransform.position).magnitude;
				
				// Calculate the movement for the character from hitting an obstacle
				RaycastHit hit  ;
				// The raycasts hit only layers 8, 9, 14, 15, 16 and 18.
				int layer = 1 << 8 | 1 << 9 | 1 << 14 | 1 << 15 | 1 << 16 | 1 << 18 ;
				// Runs at most once every 0.1 s. Turning and forward movement only happen on those
				// frames.
				if(tStampRaycast+0.1f < Time.time) {
					tStampRaycast = Time.time;
					Vector3 rayYOffsetFromCenter = Vector3.up*0.7f;
					// Five rays fanned forward from 0.7 above the pivot: straight ahead up to
					// rayLength, 45 degrees each side up to 0.5, about 27 degrees each side up to
					// 0.75. The first ray that hits sets hit.
					if (Physics.Raycast(cachedTransform.position+rayYOffsetFromCenter, cachedTransform.forward, out hit, rayLength,layer)
						||	Physics.Raycast(cachedTransform.position+rayYOffsetFromCenter, cachedTransform.forward+cachedTransform.right, out hit, 0.5f,layer)
						||	Physics.Raycast(cachedTransform.position+rayYOffsetFromCenter, cachedTransform.forward+(cachedTransform.right*0.5f), out hit, 0.75f,layer)
						||	Physics.Raycast(cachedTransform.position+rayYOffsetFromCenter, cachedTransform.forward-cachedTransform.right, out hit, 0.5f,layer)
						||	Physics.Raycast(cachedTransform.position+rayYOffsetFromCenter, cachedTransform.forward-(cachedTransform.right*0.5f), out hit, 0.75f,layer)
						)
					{
						// Ignore a ray that hits this walker's own collider.
						if(hit.transform!=transform)
						{
							// The hit normal is scaled by 10, so it outweighs the unit-length
							// target direction and turns the walker away.
							localTarget+=(hit.normal*10);
							// Speed drops by deltaTime on each blocked cast and resets to
							// tempSpeed once the way ahead is clear.
							speed -= Time.deltaTime;
						}
					}
					else
					{
						speed = tempSpeed;
					}
					
					if (Physics.Raycast(cachedTransform.position+rayYOffsetFromCenter, cachedTransform.right, out hit, 0.75f,layer) && hit.transform!=transform)
					{
						localTarget+=(hit.normal*10);
						// Something close on the right pushes the walker left at 1 unit per
						// second. The next block pushes right instead.
						cachedTransform.position-=(transform.right*Time.deltaTime);
					}
					
					if (Physics.Raycast(cachedTransform.position+rayYOffsetFromCenter, -cachedTransform.right, out hit, 0.75f,layer) && hit.transform!=transform)
					{
						localTarget+= (hit.normal*10);
						cachedTransform.position+=(cachedTransform.right*Time.deltaTime);
					}

					// Flattened so the walker only turns about the vertical axis.
					localTarget.y  = 0;
					Quaternion targetRotation = Quaternion.LookRotation(localTarget);
					cachedTransform.rotation = Quaternion.Slerp(cachedTransform.rotation, targetRotation, Time.deltaTime * 2);
					cachedTransform.position+= cachedTransform.forward * Time.deltaTime * speed;
				}
				
				// Within 1 unit of the target, switch to the nearest target of the same type.
				if(distance < 1) {
					currentTarget = SearchNearest(cachedTransform, type);
				}
				
				return;
			}
		}
		
		
		
		
	}
	
	/// <summary>
	/// Makes the walker a kinematic trigger so the player passes through it. DetectCollision
	/// restores the physics.
	/// </summary>
	public void Hit() {
		hit = true;
		rigidbody.isKinematic = true;
		rigidbody.useGravity = false;
		gameObject.collider.isTrigger = true;
	}
	
	void HitSound(){
		// Play a ramdom alert sound for male and female and vice versa
		if(gtype == GenderType.Male) {
			// The upper bound is exclusive: male1 to male9, female1 to female6.
			static_audiomanager.getInstance.play_sfx("Audio/SFX/Male/male"+Random.Range(1,10),transform.position);
		}else {
			static_audiomanager.getInstance.play_sfx("Audio/SFX/Female/female"+Random.Range(1,7),transform.position);
		}
	}
	
	/// <summary>
	/// Sound plays once at least 0.7 s has passed since the last one, and hit is then cleared.
	/// Physics returns only 0.7 s after that sound.
	/// </summary>
	void DetectCollision() {
		// If the character hit by an obstacle deactivate the colliders for a period of time
		if(hit) {
			animator.SetBool("Hit",true);
			
			if(time + interval < Time.time) {
				HitSound();
				hit = false;
				time = Time.time;
			}
		}else {
			if(time + interval < Time.time) {
				rigidbody.isKinematic = false;
				rigidbody.useGravity = true ;
				gameObject.collider.isTrigger = false;
			}
			animator.SetBool("Hit",false);
		}
	}
}
