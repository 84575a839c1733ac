/*
 * Moves a character by throwing a rope at the point under the screen centre and gliding to it, by
 * clinging to and shuffling along the wall it reaches, or by free flight steered with axis input;
 * it also pulls objects on certain layers toward it and spawns magic effects. Update reads input,
 * then runs whichever of the rope, wall and flight branches their flags enable, with several
 * transitions timed by Invoke. ThrowRope and StartFly start a mode, ReachedOnHitPoint hands rope
 * travel over to wall mode, and JumpToGround clears every mode. EnableDisableScrips switches
 * gravity and the other character scripts off while this script moves the transform itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class RopeThrowController : MonoBehaviour
{
    /// <summary>
    /// Set in the Inspector; decides what the main button calls, which fly animation RopeThrowCheck
    /// triggers and whether the rope line is drawn while gliding.
    /// </summary>
    private enum ContollerType
    {
        FlyWithRopeThrow,
        FlyBuildingToBuildingWithoutRope,
        FlyingOpenlyJetType
    }


    [SerializeField]
    private ContollerType controllerType;

    [SerializeField]
    private Transform throwPoint;

    [SerializeField]
    private Transform wallDistaneChecker;

    [SerializeField]
    private Transform leftRaycaster;

    [SerializeField]
    private Transform rightRaycaster;

    [SerializeField]
    private Camera cam;

    /// <summary>
    /// Scales the glide rate when the hit point is between 0.6 and 50 units away; see the rope
    /// branch of Update.
    /// </summary>
    [SerializeField]
    private float deltaTimeMultiplier = 0.5f;

    [SerializeField]
    private LineRenderer lineRender;

    [SerializeField]
    private LayerMask layer;

    [SerializeField]
    private AudioClip RopeThrowSnd;

    [SerializeField]
    private Button RayCasterBtn;
    [SerializeField]
    private Button jumpToGroundBtn;
    [SerializeField]
    private Button areaMagicBtn;
    [SerializeField]
    private Button laserMAgicBtn;

    #region === For Trail Effects
    [SerializeField]
    private GameObject[] Trails;
    #endregion

    [SerializeField]
    private Transform hitPointVehicle;

    [SerializeField]
    private GameObject[] magicParticleEffects;

    [SerializeField]
    private Transform[] particlesSpawnPoints;

    [SerializeField]
    private Transform lookAtPoint;

    [SerializeField]
    private GameObject hitgameObjprefab;

    [SerializeField]
    private GameObject hitParticle;

    private RopeControllerSimple ropeSimple;
    private AudioSource asource;

    /// <summary>
    /// Base flight speed in units per second; the flight branch multiplies or divides it per input
    /// direction.
    /// </summary>
    [Range(1.0f, 100.0f)]
    [SerializeField]
    private float speed = 1.0f;

    /// <summary>
    /// World point the rope was aimed at, set by RayCastHitPointGetter and used as the glide
    /// target.
    /// </summary>
    private Vector3 hitPoint;
    private bool isRopeThrow;
    private bool isFly;
    private bool isOnWall;
    private bool ableToThrow;
    private bool isPullObject;
    private bool isAdForce;
    private bool startPulling;
    /// <summary>
    /// Keeps the pull sequence from being scheduled more than once per pull; AtOnce sets it again
    /// one second after StopPulling.
    /// </summary>
    private bool atOnce = true;
    private Animator anim;
    private float leftDistance;
    private float rightDistance;
    private float hitPointDistance;
    private float groundDistance;
    /// <summary>
    /// While true, wall mode stops easing the character toward the wall; set 0.5 s after arriving
    /// and whenever both input axes are exactly zero.
    /// </summary>
    private bool isGetRotation;
    private bool isLeft;
    private bool isRight;
    /// <summary>
    /// Marks that the left/right turn side has been chosen for the current wall movement.
    /// </summary>
    private bool isRayDrawen;

    private float distance;
    private float x;
    private float y;
    Rigidbody rb;

    /// <summary>
    /// Last climbable transform thrown at; hitting the same one again does not start a new rope.
    /// </summary>
    Transform currentTransform;
    GameObject hittedGameobject;
    GameObject hitPointGameobject;
    WheelCollider[] wColliders;


    private bool isStartFly;
    /// <summary>
    /// Latches after a close wall hit in flight, so GetHit runs once per approach and flight
    /// movement stops until a probe hits something farther away.
    /// </summary>
    private bool getHitOnWall;
    private bool isSideLimitExceed;
    private bool isTopLimitExceed;
    private bool gethitStopper;

    /// <summary>
    /// Both rope types bind the main button to ThrowRope and the jet type binds it to StartFly; all
    /// trails start hidden.
    /// </summary>
    void Start()
    {
        anim = GetComponent<Animator>();
        asource = GetComponent<AudioSource>();

        if (controllerType == ContollerType.FlyWithRopeThrow)
        {
            RayCasterBtn.onClick.AddListener(() =>
            {
                ThrowRope();
            });
        }
        else if (controllerType == ContollerType.FlyBuildingToBuildingWithoutRope)
        {
            RayCasterBtn.onClick.AddListener(() =>
            {
                ThrowRope();
            });
        }
        else if (controllerType == ContollerType.FlyingOpenlyJetType)
        {
            RayCasterBtn.onClick.AddListener(() =>
            {
                StartFly();
            });
        }

        jumpToGroundBtn.onClick.AddListener(() =>
        {
            JumpToGround();
        });

        for (int i = 0; i < Trails.Length; i++)
        {
            Trails[i].SetActive(false);
        }
    }
    /// <summary>
    /// Switches HealthController, gravity and ThirdPersonUserControl together: false while this
    /// script moves the transform, true to hand control back.
    /// </summary>
    private void EnableDisableScrips(bool isEnable)
    {

        GetComponent<HealthController>().enabled = isEnable;
        GetComponent<Rigidbody>().useGravity = isEnable;
        GetComponent<ThirdPersonUserControl>().enabled = isEnable;
    }

    void Update()
    {
        // Keyboard shortcuts work in simple mode whatever the controllerType; touch mode only
        // reads the axes, from CFInput.
        if (GameControl.manager.controlMode == ControlMode.simple)
        {
            x = Input.GetAxis("Horizontal");
            y = Input.GetAxis("Vertical");
            if (Input.GetKeyDown(KeyCode.Q))
            {
                StartFly();
            }
            if (Input.GetKeyDown(KeyCode.J))
            {
                JumpToGround();
            }
            if (Input.GetKeyDown(KeyCode.P))
            {
                AreaMagicThrow();
            }
            if (Input.GetKeyDown(KeyCode.O))
            {
                LaserOrBallThrow();
            }
        }
        else if (GameControl.manager.controlMode == ControlMode.touch)
        {
            x = CFInput.GetAxis("Horizontal");
            y = CFInput.GetAxis("Vertical");
        }


        // Checked every frame so ThrowRope can refuse when nothing on the layer mask lies under
        // the screen centre.
        Ray ray = cam.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
        RaycastHit hit;
		if(Physics.Raycast (ray, out hit, Mathf.Infinity, layer)) 
        {
            Debug.DrawRay(wallDistaneChecker.position, wallDistaneChecker.TransformDirection(Vector3.forward) * hit.distance, Color.yellow);
            ableToThrow = true;
        }
        else
        {
            ableToThrow = false;
        }

		if(isRopeThrow)
		{
			transform.LookAt (hitPoint);
			// The line is drawn here only for the rope type and not during a pull, whose own
			// branch draws it.
			if(!startPulling && isFly && controllerType==ContollerType.FlyWithRopeThrow)
            { lineRender.SetPosition (0, throwPoint.position);
				lineRender.SetPosition (1, hitPoint); }

			distance = Vector3.Distance (transform.position, hitPoint);

			if (isFly && !isPullObject) {
				// Repeats the rope texture twice per unit of remaining distance.
				lineRender.material.mainTextureScale = new Vector2 (distance * 2.0f, 1f);
                // The glide moves a fraction of the remaining distance each frame: beyond 50 units
                // it is deltaTime × 0.4, e.g. 0.008 at 50 fps; between 0.6 and 50 it is deltaTime
                // × multiplier / distance, e.g. 0.02 × 0.5 / 20 = 0.0005 at 20 units. A distance
                // of exactly 50 takes the last branch.
                if (distance > 50)
                {
                    transform.position = Vector3.Lerp(transform.position, hitPoint, Time.deltaTime * 0.4f);
                }
                else if (distance < 50 && distance > 0.6f)
                {
                    transform.position = Vector3.Lerp(transform.position, hitPoint, Time.deltaTime * deltaTimeMultiplier / distance);
                }
                else
                {
                    transform.position = Vector3.Lerp(transform.position, hitPoint, Time.deltaTime * 0.4f);
                }

                // Trails switch off once within 10 units of the target.
                if(distance<=10)
                {
                    for (int i = 0; i < Trails.Length; i++)
                    {
                        Trails[i].SetActive(false);
                    }
                }
			} 
			else if (isPullObject) 
			{
				// Once StartRopeDrawPulling sets startPulling, the line follows the marker
				// parented to the target, so it tracks a moving object.
				if (startPulling) {
					lineRender.SetPosition (0, throwPoint.position);
					lineRender.SetPosition (1, hitPointGameobject.transform.position);

					if (hittedGameobject) 
					{
						transform.LookAt (hittedGameobject.transform.position); }
				}

				// Zeroes the raw z and then x components of the rotation quaternion after the
				// LookAt calls; the same pair of steps recurs in wall mode, JumpToGround and the
				// magic throws.
				Quaternion tempRot = transform.rotation;
				tempRot.z = 0;
				transform.rotation = tempRot;

				Quaternion tempRot1 = transform.rotation;
				tempRot1.x = 0;
				transform.rotation = tempRot1;

					// Timeline from the first pull frame: at 0.7 s the line starts following the
					// target and its VehicleControl is disabled; at 1.7 s StartPulling adds 0.3 s,
					// so StopPulling runs at 2.0 s.
					if (atOnce) {
					Invoke ("StartRopeDrawPulling", 0.7f);
					Invoke ("StartPulling", 1.7f);
					atOnce = false;
				}
			} 
			else {
			
			}

			// Within 0.5 units ReachedOnHitPoint ends the glide and switches to wall mode.
			if (distance <= 0.5f && isFly) {
				ReachedOnHitPoint ();
			}
		}

        // Runs every frame while clinging; scripts and gravity stay off until a climb-over exit or
        // JumpToGround.
        if(isOnWall)
        {
        
            Quaternion tempRot = transform.rotation;
            tempRot.z = 0;
            transform.rotation = tempRot;

            Quaternion tempRot1 = transform.rotation;
            tempRot1.x = 0;
            transform.rotation = tempRot1;

            EnableDisableScrips(false);

            RaycastHit hitStopper;
            // Forward probe up to 10 units: a hit keeps the character against the wall, a miss
            // with forward input climbs over.
            if (Physics.Raycast(wallDistaneChecker.position, wallDistaneChecker.forward, out hitStopper, 10, layer))
            {

                Debug.DrawRay(wallDistaneChecker.position, wallDistaneChecker.TransformDirection(Vector3.forward) * hitStopper.distance, Color.yellow);

                hitPointDistance = Vector3.Distance(wallDistaneChecker.position, hitStopper.point);
                // Only world z is eased toward the hit point, at deltaTime × 5 per frame, and only
                // while isGetRotation is false.
                if (hitPointDistance > 0.2f && !isGetRotation)
                {
                    Vector3 position = transform.position;
                    position.z = Mathf.Lerp(position.z, hitStopper.point.z, Time.deltaTime * 5.0f);
                    transform.position = position;
                }
            }
            else
            {
                if(y>0.1f)
                {
                    Debug.DrawRay(wallDistaneChecker.position, wallDistaneChecker.TransformDirection(Vector3.forward) * 10, Color.white);

                    transform.Translate(Vector3.forward*Time.deltaTime*10.5f);
                    EnableDisableScrips(true);
                    anim.SetTrigger("RoofClimb");
                    isOnWall = false;
                } 
            }
            
            // Raaycaster look

            RaycastHit hitCaster;
            // A side probe that finds nothing within 10 units ends wall mode the same way as the
            // forward climb, whatever the input.
            if (Physics.Raycast(leftRaycaster.position, leftRaycaster.forward, out hitCaster, 10, layer))
            {
                Debug.DrawRay(leftRaycaster.position, leftRaycaster.TransformDirection(Vector3.forward) * hitCaster.distance, Color.yellow);

                leftDistance = Vector3.Distance(hitCaster.point, leftRaycaster.position);

            }
            else
            {
                transform.Translate(Vector3.forward * Time.deltaTime * 10.5f);
                EnableDisableScrips(true);
                anim.SetTrigger("RoofClimb");
                isOnWall = false;
            }

            if (Physics.Raycast(rightRaycaster.position, rightRaycaster.forward, out hitCaster, 10, layer))
            {
                Debug.DrawRay(rightRaycaster.position, rightRaycaster.TransformDirection(Vector3.forward) * hitCaster.distance, Color.yellow);

                rightDistance = Vector3.Distance(hitCaster.point, rightRaycaster.position);

            }
            else
            {
                transform.Translate(Vector3.forward * Time.deltaTime * 10.5f);
                EnableDisableScrips(true);
                anim.SetTrigger("RoofClimb");
                isOnWall = false;
            }

            #region === LefRight logic
            // Picks once which side probe is longer; equal distances keep the previous choice.
            if (!isRayDrawen)
            {
                if (leftDistance > rightDistance)
                {
                    isLeft = true;
                    isRight = false;

                }
                else if (rightDistance > leftDistance)
                {
                    isLeft = false;
                    isRight = true;
                }
                isRayDrawen = true;
            }

            // While the chosen side stays more than 0.1 longer, nudges the raw quaternion y
            // component up (left) or down (right); with deltaTime 0.02 the factor deltaTime × 50
            // reaches 1, so the full 0.2 step applies each frame.
            if (leftDistance - 0.1f > rightDistance && isLeft)
            {
                Quaternion position = transform.localRotation;
                position.y = Mathf.LerpAngle(position.y, position.y + 0.2f, Time.deltaTime*50);
                transform.localRotation = position;

            }
            else if (rightDistance - 0.1f > leftDistance && isRight)
            {
                Quaternion position = transform.localRotation;
                position.y = Mathf.LerpAngle(position.y, position.y - 0.2f, Time.deltaTime * 50);
                transform.localRotation = position;
            }
            #endregion

            anim.SetFloat("WallForward", y);
            anim.SetFloat("WallTurn", x);

            // Climbing eases local y toward 3.5 above or 1.5 below; at deltaTime 0.02 that is 3.5
            // × 0.016 = 0.056 or 1.5 × 0.01 = 0.015 units per frame.
            if (y>0.1f)
            {
                transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(transform.localPosition.x, transform.localPosition.y+3.5f, transform.localPosition.z), Time.deltaTime * 0.8f);
            }
            else if (y<-0.1f)
            {
                transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(transform.localPosition.x, transform.localPosition.y-1.5f, transform.localPosition.z), Time.deltaTime * 0.5f);
            }

            // Sideways shuffle at 1.5 units per second in local space.
            if (x > 0.1f)
            {
                print("Right; Move");
                Debug.Log("Local :: "+transform.localPosition);
                transform.Translate(Vector3.right*Time.deltaTime*1.5f);
            }
            else if (x < -0.1f)
            {
                print("left Move");
                transform.Translate(-Vector3.right * Time.deltaTime * 1.5f);
            }

            // Input past the 0.1 dead zone on either axis re-enables side selection and wall
            // easing; only exactly zero on both axes freezes them, so small inputs inside the dead
            // zone change neither flag.
            if (y > 0.1f || x>0.1f)
            {
                isGetRotation = false;
                isRayDrawen = false;
            }

            if (y < -0.1f || x<-0.1f)
            {
                isGetRotation = false;
                isRayDrawen = false;
            }

            if (y == 0 && x == 0)
            {
                isGetRotation = true;
                isRayDrawen = true;
            }

        }

        // Free flight after StartFly; wall and ground probes run before the movement step each
        // frame.
        if (isStartFly)
        {
            #region === Gethit condition and completion
            RaycastHit hitStopper;
            if (Physics.Raycast (wallDistaneChecker.position, wallDistaneChecker.forward, out hitStopper, 100, layer)) {
                
                hitPointDistance = Vector3.Distance (wallDistaneChecker.position, hitStopper.point);
                // Within 2.5 units GetHit runs once; the latch clears only when a later probe hits
                // something farther away.
                if (hitPointDistance <= 2.5f) {
                    gethitStopper = true;
                    if (gethitStopper && !getHitOnWall) {
                        GetHit ();
                    }
                    getHitOnWall = true;
                } 
                else 
                {
                    getHitOnWall = false;
                }
            }
            #endregion

            #region === Ground Collision Check for Stop to Flying
            RaycastHit hitGround;
            if (Physics.Raycast (wallDistaneChecker.position, -wallDistaneChecker.up, out hitGround, 100, layer)) 
            {

                Debug.DrawRay (wallDistaneChecker.position, -wallDistaneChecker.TransformDirection (Vector3.up) * hitGround.distance, Color.red);

                groundDistance = Vector3.Distance (wallDistaneChecker.position, hitGround.point);
                    
                // Within 3.5 units of the ground, pulling back past -0.15 lands through
                // JumpToGround.
                if (groundDistance <= 3.5f)
                {  
                    print("calling to check ground distnce");
                    if(y<-0.15f)
                    {
                    print("calling to check ground distnce with input check");
                        JumpToGround();
                    }

                }
                else
                {  

               }
            }
            #endregion

            anim.SetFloat("FlyTurn", x);
            anim.SetFloat("FlyForward", y);

            // No flight movement while the wall latch is set or after either stopper trigger,
            // whose flags clear only in JumpToGround. With speed 10, forward input gives 30
            // units/s forward and 5 up; backward input past -0.3 gives about 3.3 forward and 10
            // down; values between -0.3 and 0.05 do not move it.
            if(!getHitOnWall && !isTopLimitExceed && !isSideLimitExceed)
            {
                if (y > 0.05f)
                {
                    transform.Translate(Vector3.forward * Time.deltaTime * speed*3);
                    transform.Translate(Vector3.up * Time.deltaTime * speed / 2);
                }
                else if (y < -0.3f)
                {
                    transform.Translate(Vector3.forward * Time.deltaTime * speed / 3);
                    transform.Translate(Vector3.down * Time.deltaTime * speed);
                }

                // Turning yaws at speed × 4 degrees per second while moving forward at speed.
                if (x > 0.1f)
                {
                    transform.Rotate(Vector3.up * Time.deltaTime * speed * 4);
                    transform.Translate(Vector3.forward * Time.deltaTime * speed);
                }
                else if (x < -0.1f)
                {
                    transform.Rotate(Vector3.down * Time.deltaTime * speed * 4);
                    transform.Translate(Vector3.forward * Time.deltaTime * speed);
                }
            }
        }
    }

    /// <summary>
    /// Enters jet flight. The final Slerp uses deltaTime × 100, which exceeds 1 at usual frame
    /// rates and is clamped, so the character snaps to the camera's yaw plus 10 degrees.
    /// </summary>
    public void StartFly()
    {

        isStartFly = true;

        GetComponent<Rigidbody>().isKinematic = true;
            anim.SetTrigger("Fly");
            isOnWall = false;

        Trails[1].SetActive(true);

        EnableDisableScrips(false);
            GetComponent<Rigidbody>().isKinematic = false;

        GlobalConstant.FlyingPos = true;

        Quaternion camRot = Quaternion.Euler(0f, cam.transform.rotation.eulerAngles.y+10f, 0f);
        transform.rotation = Quaternion.Slerp(transform.rotation, camRot, Time.deltaTime*100f);
    }

    /// <summary>
    /// Cancelling first keeps only one pending JumpToGround, which lands 0.2 s after the latest
    /// hit.
    /// </summary>
    private void GetHit()
    {
        hitParticle.SetActive(true);
        anim.SetTrigger("GetHit");
        
        gethitStopper = false;
        CancelInvoke("JumpToGround");
        Invoke("JumpToGround", 0.2f);
    }

    private void PutOffIsOnWall()
    {

        isOnWall = false;
    }

	/// <summary>
	/// First delayed step of a pull: the line now follows the target, and a vehicle's driving
	/// script is disabled.
	/// </summary>
	private void StartRopeDrawPulling()
	{
		
		startPulling = true;
		if (hittedGameobject.GetComponent<VehicleControl> ()) {
			hittedGameobject.GetComponent<VehicleControl> ().enabled = false;
		}
	}

	/// <summary>
	/// Second step; it only schedules StopPulling 0.3 s later.
	/// </summary>
	private void StartPulling()
	{
		Invoke ("StopPulling", 0.3f);
	}

	/// <summary>
	/// Ends the pull: hides the line, returns control, knocks the target with an impulse, then
	/// clears the rope flags and re-arms atOnce after 1 s.
	/// </summary>
	private void StopPulling()
	{
		
		lineRender.SetPosition (0, Vector3.zero);
		lineRender.SetPosition (1, Vector3.zero);

		anim.SetTrigger ("IsGrounding");

		EnableDisableScrips (true);
		
		if (hittedGameobject) {
			// Layer 15 targets get hp 0, and each child Rigidbody an impulse of 30 toward the
			// character, since -dir points from the body back to the character.
			if(hittedGameobject.layer==15)
			{
				hittedGameobject.GetComponent<StatusInGame>().hp = 0;
				Component[] rigBodies = hittedGameobject.GetComponentsInChildren(typeof(Rigidbody));
				foreach(Rigidbody rBody in rigBodies )
				{
					Vector3 dir = (rBody.transform.position - transform.position).normalized;
					rBody.AddForce((-dir * 30f), ForceMode.Impulse);
				}

			}
			else{
				
			// Other targets get one impulse of 50 toward the camera; vehicles first have their
			// wheel objects deactivated and VehicleControl re-enabled, and ActiveWheelCollider
			// brings the wheels back 1.5 s later.
			Rigidbody rb = hittedGameobject.GetComponent<Rigidbody> ();

			if (hittedGameobject.GetComponent<VehicleControl> ()) {
				wColliders = hittedGameobject.GetComponentsInChildren<WheelCollider> ();

				foreach (WheelCollider wc in wColliders) {
					wc.gameObject.SetActive(false);
				}
				hittedGameobject.GetComponent<VehicleControl> ().enabled = true;
			}
			Vector3 dir = (hittedGameobject.transform.position - GameController.Instance.camera.transform.position).normalized;
			rb.AddForce ((-dir * 50), ForceMode.Impulse);
			}
			if (hittedGameobject.GetComponent<VehicleControl> ()) {
				Invoke ("ActiveWheelCollider", 1.5f);
			}
		}
	

		isRopeThrow = false;
		startPulling = false;
		isPullObject = false;
		Invoke ("AtOnce", 1f);
		// Drops any StopPulling still pending.
		CancelInvoke ("StopPulling");
	}


	/// <summary>
	/// Brings back the wheels removed in StopPulling and forgets the target, unless a new pull has
	/// begun.
	/// </summary>
	void ActiveWheelCollider()
	{
		// Uses the array saved by the most recent StopPulling that hit a vehicle.
		foreach (WheelCollider wc in wColliders) {
			wc.gameObject.SetActive(true);
		}
		if (!isPullObject) {
			hittedGameobject = null;
		}
	}

	void AtOnce()
	{
		atOnce = true;
	}

    /// <summary>
    /// Acts only if the per-frame centre raycast found something. For a climbable hit it starts the
    /// glide 0.2 s later through RopeThrowCheck; for a pull target it plays the throw animation and
    /// Update runs the pull.
    /// </summary>
    public void ThrowRope()
    {
        if (!ableToThrow)
        {
            return;
        }
        RayCastHitPointGetter();

        if (isRopeThrow)
        {
			asource.PlayOneShot (RopeThrowSnd);
			if (!isPullObject) {
				anim.SetTrigger ("FlyHeroIdle");

				Invoke ("RopeThrowCheck", 0.2f);
			} else {
				anim.SetTrigger ("RopeThrow");
			}
			transform.LookAt (hitPoint);
		}	
    }

	/// <summary>
	/// Starts the glide: sets isFly, which the rope branch of Update needs, shows trail 0 and turns
	/// gravity and the other scripts off.
	/// </summary>
	void RopeThrowCheck()
	{
		GetComponent<Rigidbody> ().isKinematic = true;
        if (controllerType == ContollerType.FlyBuildingToBuildingWithoutRope)
        {
            anim.SetTrigger("FlyWithoutRope");
        }
        else if (controllerType == ContollerType.FlyWithRopeThrow)
        {
            anim.SetTrigger("FlyWithRope");
        }
        isOnWall = false;
		isFly = true;

        Trails[0].SetActive(true);

        EnableDisableScrips(false);
		GetComponent<Rigidbody> ().isKinematic = false;
	}

    /// <summary>
    /// Works only while clinging; after a 0.2 s animation lead the character moves 2 units up in
    /// local space.
    /// </summary>
    public void MoveUp()
    {
        if (!isOnWall)
        {
            return;
        }
        StartCoroutine(MoveUpIeu());
    }
    IEnumerator MoveUpIeu()
    {
        anim.SetTrigger("MoveUp");
        yield return new WaitForSeconds(0.2f);
        transform.Translate(new Vector3(0, 2, 0));
        StopCoroutine(MoveUpIeu());
    }

    /// <summary>
    /// Casts again from the screen centre. Layers 23 and 12 start a rope only if the hit transform
    /// differs from the last one; layers 15 and 16 always start a pull, leaving a marker parented
    /// to the target for the line to follow. Other layers update hitPoint but set no flag.
    /// </summary>
    public void RayCastHitPointGetter()
    {
        Ray ray = cam.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, layer))
        {
            Debug.DrawRay(throwPoint.position, throwPoint.TransformDirection(Vector3.forward) * hit.distance, Color.yellow);
            hitPoint = hit.point;

            if (hit.transform.gameObject.layer == 23 || hit.transform.gameObject.layer == 12)
            {
                if (hit.transform != currentTransform)
                {
                    isRopeThrow = true;
                    currentTransform = hit.transform;
                }

            }
            else if (hit.transform.gameObject.layer == 15 || hit.transform.gameObject.layer == 16)
            {
				hitPointGameobject = Instantiate (hitgameObjprefab, hitPoint, Quaternion.identity);
				hitPointGameobject.transform.SetParent (hit.transform);
				hittedGameobject = hit.transform.gameObject;
				isPullObject = true;
				isRopeThrow = true;
            }
        }
        else
        {
            Debug.DrawRay(throwPoint.position, throwPoint.TransformDirection(Vector3.forward) * 1000, Color.white);
        }
    }
    /// <summary>
    /// Switches from gliding to clinging; the Invoke sets isGetRotation 0.5 s later, which stops
    /// the easing toward the wall unless input clears it again.
    /// </summary>
    private void ReachedOnHitPoint()
    {
        isFly = false;
        isRopeThrow = false;
        isOnWall = true;
        lineRender.SetPosition(0, Vector3.zero);
        lineRender.SetPosition(1, Vector3.zero);
        anim.SetTrigger("IdleOnWall");
        Invoke("GetRotation", 0.5f);
    }

    void GetRotation()
    {
        isGetRotation = true;
    }

    /// <summary>
    /// Common exit from rope, wall and flight modes: gives control back to physics and the other
    /// scripts, clears the mode flags, hides the trails and collapses the rope line to the origin.
    /// </summary>
    public void JumpToGround()
    {
        
        EnableDisableScrips(true);
        isOnWall = false;
        isFly = false;
        isRopeThrow = false;

        if (isStartFly)
        {
            isStartFly = false;
            getHitOnWall = false;
            isTopLimitExceed = false;
            isSideLimitExceed = false;
        }

        anim.SetTrigger("IsGrounding");
        anim.SetBool("Flying", false);

        for (int i = 0; i < Trails.Length; i++)
        {
            Trails[i].SetActive(false);
        }

        Quaternion tempRot = transform.rotation;
        tempRot.z = 0;
        transform.rotation = tempRot;

        Quaternion tempRot1 = transform.rotation;
        tempRot1.x = 0;
        transform.rotation = tempRot1;

        lineRender.SetPosition(0, Vector3.zero);
        lineRender.SetPosition(1, Vector3.zero);
    }
    /// <summary>
    /// Random.Range with int bounds excludes the maximum, so index is 0 or 1: 0 plays the ball
    /// animation and spawns effect 0 after 1.5 s, 1 spawns laser effect 1 at once and destroys it
    /// after 4 s.
    /// </summary>
    public void LaserOrBallThrow()
    {
        transform.LookAt(lookAtPoint.position);

        Quaternion tempRot = transform.rotation;
        tempRot.z = 0;
        transform.rotation = tempRot;

        Quaternion tempRot1 = transform.rotation;
        tempRot1.x = 0;
        transform.rotation = tempRot1;

        int index = Random.Range(0, 2);
        print("index1 :: "+index);
        if (index == 0)
        {
            anim.SetTrigger("IsThrowMagicBall");
            Invoke("SpawningDelayBall", 1.5f);
        }
        else
        {
            anim.SetTrigger("IsThrowMagicLaser");

            magicParticleEffects[1].transform.LookAt(lookAtPoint.position);
            GameObject go = Instantiate(magicParticleEffects[1], particlesSpawnPoints[1].position, particlesSpawnPoints[1].rotation);
            Destroy(go, 4);
        }

    }

    void SpawningDelayBall()
    {
        magicParticleEffects[0].transform.LookAt(lookAtPoint.position);
        GameObject go = Instantiate(magicParticleEffects[0], particlesSpawnPoints[0].position, particlesSpawnPoints[0].rotation);
        Destroy(go, 3.5f);
    }

    /// <summary>
    /// Same pattern with effects 2 and 3: 0 spawns effect 2 after 0.75 s, 1 spawns effect 3 at
    /// once; both clones are destroyed after 5 s, and both arrays need at least four entries.
    /// </summary>
    public void AreaMagicThrow()
    {
        transform.LookAt(lookAtPoint.position);
        Quaternion tempRot = transform.rotation;
        tempRot.z = 0;
        transform.rotation = tempRot;

        Quaternion tempRot1 = transform.rotation;
        tempRot1.x = 0;
        transform.rotation = tempRot1;

        int index1 = Random.Range(0, 2);
        print("index2 :: "+index1);

        if (index1 == 0)
        {
            anim.SetTrigger("IsAreaMagicAttack_1");
            Invoke("SpawningDelayArea", 0.75f);
        }
        else
        {
            anim.SetTrigger("IsAreaMagicAttack_2");
            magicParticleEffects[3].transform.LookAt(lookAtPoint.position);
            GameObject go = Instantiate(magicParticleEffects[3], particlesSpawnPoints[3].position, particlesSpawnPoints[3].rotation);
            Destroy(go, 5);
        }
    }

    void SpawningDelayArea()
    {
        magicParticleEffects[2].transform.LookAt(lookAtPoint.position);
        GameObject go = Instantiate(magicParticleEffects[2], particlesSpawnPoints[2].position, particlesSpawnPoints[2].rotation);
        Destroy(go, 5);
    }


    /// <summary>
    /// Each stopper trigger sets a flag that stops the flight movement step in Update; the tags map
    /// to the flags as written here.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag=="FlyingStopper")
        {
            isTopLimitExceed = true;
        }
        
        if (other.gameObject.tag == "FlyingStopperRoof")
        {
            isSideLimitExceed = true;
        }

    }


}
