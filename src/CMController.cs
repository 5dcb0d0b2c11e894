/*
 * Moves a menu character into or out of its slot. StartWalking sets animator parameters, and
 * FixedUpdate then pushes the rigidbody forward each physics step. On an EntranceTrigger, a
 * coroutine eases the speed toward zero and slides the character onto lookAtEntrance, then idles
 * it and sets Characters.onBaseTransform. On an ExitTrigger, the character is reset to
 * baseTransform and deactivated. Hit plays a head or body hit animation and a sound chosen by
 * gender.
 */
using UnityEngine;
using System.Collections;

public class CMController : MonoBehaviour {

    public Transform lookAtExit;
    public Transform lookAtEntrance;
    public Transform baseTransform;
    public int index;
    public GenderType type;
    int si = 1;
    private Animator _animator;
    private GameManager _gManager;
    bool _isWalking;

    bool hitEnter;

    float speedZ;

    Transform targetP;

    bool isexit;

    void OnEnable() {
        _animator = GetComponent<Animator>();
        _gManager = GameManager.instance;
        _isWalking = false;
        // AnimatePhysics is the idle mode here: StartWalking switches to Normal, and PlayIdle and
        // InitialAnimatorSettings switch back.
        _animator.updateMode = AnimatorUpdateMode.AnimatePhysics;
    }

	void FixedUpdate () {
        if (_isWalking)
        {
            // Velocity accumulates here on every physics step, and walking ends only when a
            // trigger clears _isWalking.
            transform.rigidbody.velocity += transform.forward * Time.fixedDeltaTime * 50f;
            if (isexit)
            {
                // When leaving, the character's facing turns gradually toward lookAtExit as it
                // walks.
                transform.rotation = Quaternion.Lerp(transform.rotation,targetP.rotation,Time.fixedDeltaTime * 2f);
            }
        }
	}

    public void Hit(bool ishead)
    {
        if (ishead)
        {
            _animator.SetTrigger("headhit");

        }
        else
            _animator.SetTrigger("bodyhit");
        if (type == GenderType.Male)
            static_audiomanager.getInstance.play_sfx("Audio/SFX/Hit2", transform.position);
        else
            static_audiomanager.getInstance.play_sfx("Audio/SFX/Female/female4", transform.position);
        
    }

    public void StartWalking(bool isExit)
    {
        speedZ = 5;
        _isWalking = true;
        isexit = isExit;
        if (isExit)
        {
            Debug.Log("yeah");
        }
        else
            Characters.persistentInstance.onBaseTransform = false;
        targetP = isExit ? lookAtExit : lookAtEntrance;
        _animator.updateMode = AnimatorUpdateMode.Normal;
        _animator.SetBool("blend", true);
        _animator.SetFloat("speedZ", speedZ);
    }

    void InitialAnimatorSettings()
    {
        _isWalking = false;
        _animator.updateMode = AnimatorUpdateMode.AnimatePhysics;
        _animator.SetBool("blend", false);
    }

    void ChangeSpeedZ(float newValue)
    {
        _animator.SetFloat("speedZ", newValue);
        if (newValue <= 0)
        {
            _animator.SetBool("blend", false);
        }

    }

    void OnTriggerEnter(Collider obj)
    {
        if (obj.CompareTag("EntranceTrigger"))
        {
            // Stops the forward push so the coroutine alone moves the character onto its slot.
            _isWalking = false;
            StartCoroutine(AnimatorLerp(lookAtEntrance, 2));


        }

        if (obj.CompareTag("ExitTrigger"))
        {
            InitialAnimatorSettings();
            _animator.SetBool("blend", false);
            // Returns the character to its base pose, so a later walk-in starts from
            // baseTransform.
            transform.position = baseTransform.position;
            transform.rotation = baseTransform.rotation;
            gameObject.SetActive(false);
        }
    }

    

    IEnumerator AnimatorLerp(Transform target , float time)
    {
        while (true)
        {
            yield return new WaitForFixedUpdate();
            // Each step closes fixedDeltaTime*time of the remaining gap: with 0.02 and time 2 that
            // is 4%, so speed 5 becomes 4.8, then 4.608.
            speedZ = Mathf.Lerp(speedZ, 0, Time.fixedDeltaTime * time);
            float mag = (target.position - transform.position).magnitude;
            if (mag > 0.2f)
            {
                transform.rotation = Quaternion.Lerp(transform.rotation, target.rotation, Time.fixedDeltaTime * time );
                transform.position = Vector3.Lerp(transform.position, target.position, Time.fixedDeltaTime * time );
            }

            _animator.SetFloat("speedZ", speedZ);
            // The loop ends once the character is within 0.2 units of the target. Position is not
            // snapped, so the final spot can be off by up to that distance.
            if (mag <= 0.2f)
            {
                PlayIdle();
                break;
            }
        }
    }

    void PlayIdle()
    {
        _animator.SetBool("blend", false);
        _animator.updateMode = AnimatorUpdateMode.AnimatePhysics;

        Characters.persistentInstance.onBaseTransform = true;
    
    }
    public void walkSound()
    {
        // The integer Random.Range excludes its upper bound, so this picks footStep1 to footStep3.
        string sfx = "footStep" + Random.Range(1, 4);
        static_audiomanager.getInstance.play_sfx("Audio/SFX/" + sfx, transform.position);
     }   
}
