/*
 * Drives a character's Animator and its hoMove path follower from activities chosen in the
 * inspector. Start finds the Animator and fills a table from animation names to numeric IDs, then
 * civilians begin their initial activity. Each activity clears the active Can* bool through
 * resetAll, sets a new Can* bool with its *_ID float, and pauses or resumes the controller, with
 * the speed change following 0.2 s later. Alert reactions and robber actions are coroutines that
 * chain poses with timed waits. For robbers, CheckAction picks an action from the current
 * waypoint's name, and Update aims and spawns bullets while shooting is enabled.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// Drives one character's animation and movement. The A and N keys switch between the alert and
/// calm behaviours.
/// </summary>
public class CharacterBehaviour : MonoBehaviour
{

	/// <summary>
	/// Overwritten in Start with the Animator found on this object or, failing that, on a child.
	/// </summary>
	public Animator Anim;
	//Setup Manual for Ai Character Animator Settings
	//Walk , Stand,Run

	public enum standing { Talking_1, Talking_2, Listening, LookAround, Claping, HandsUp, KneelDown, HostageDown, HostageGun, Thinking }

	public enum walking { Walk, WalkCarryBox, WalkPhone, WalkWithGun }

	public enum running { RunNormal, RunCarryBox, RunWithGun, RunHandBack }

	public enum shooting { ShootOnce, ShootBurst, ShootAdditive, ShootBurstLong, ShootGrenade }

	public enum hit { HitLeft, HitRight, HitFront }

	public enum death { DeadLeft, DeadRight, DeadBurst }

	public enum Movement {

		Talking_1,
		Talking_2,
		Listening,
		LookAround,
		Claping,
		HandsUp,
		KneelDown,
		HostageDown,
		HostageGun,
		Thinking,
		
		Walk,
		WalkCarryBox,
		WalkPhone,
		WalkWithGun,

		RunCarryBox,
		RunWithGun,

		ShootOnce,
		ShootBurst,
		ShootAdditive,
		ShootBurstLong,
		ShootGrenade
	}

	public hoMove Controller;
	public bool Alert;

	public enum kind{Civilian,Soldier,Robber}

	public kind TypeOfCharacter;

	/// <summary>
	/// Read only by _BeEasy. The three discussion values leave the character in whatever state
	/// resetAll leaves it.
	/// </summary>
	public enum InitialActivity { Standing, Walking, Running, Discussion, Walk_Discuss, Walk_Discus_Walk };

	public InitialActivity Initial_Activity;

	/// <summary>
	/// Selects the reaction run by _Alerted. None only sets Alert.
	/// </summary>
	public enum OnAlertActivity {
		
		None,
		Run_Away,
		Alert_Run_Away,
		Alert_Run_Hide_Run,
		Alert_Handsup,
		Alert_Handsup_Down,
		Alert_Run_Hitting_Dead,
		Alert_HandsUp_Dead
		
	}

	public OnAlertActivity OnAlert_Activity;

	[Header ("Settings")]
	public standing Stand;
	public walking Walk;
	public running Run;
	public hit Trigger;
	public death Death;

	[Header ("Controls")]
	public float walkSpeed;
	public float runSpeed;
	public float runDelay;
	public float walkDelay;
	public float standDelay;
	/// <summary>
	/// In the alert coroutines, OA_standDelay is the length of each standing phase and OA_runDelay
	/// is the length of the running phase.
	/// </summary>
	public float OA_walkDelay;
	public float OA_standDelay;
	public float OA_runDelay;
	/// <summary>
	/// pickRandomPath needs at least one entry; an empty array makes the index 0 out of range.
	/// </summary>
	public PathManager[] paths;
	public AudioClip Died;
	public AudioSource Asources;
	public GameObject Blood;
	
	/// <summary>
	/// Maps an animation name to the ID written into the matching *_ID float. IDs count within each
	/// category, so numbers repeat across categories (Walk and RunCarryBox are both 0). Add throws
	/// on a repeated key, so setupIDS must run only once.
	/// </summary>
	public Dictionary<string ,int> MovementOfCharacter=new  Dictionary<string ,int>() ;

	private void setupIDS(){
		MovementOfCharacter.Add("Claping",6);
		MovementOfCharacter.Add("HandsUp",2);
		MovementOfCharacter.Add("HostageDown",4);
		MovementOfCharacter.Add("HostageGun",5);
		MovementOfCharacter.Add("KneelDown",3);
		MovementOfCharacter.Add("Listening",0);
		MovementOfCharacter.Add("LookAround",1);
		MovementOfCharacter.Add("RunNormal",3);
		MovementOfCharacter.Add("RunCarryBox",0);
		MovementOfCharacter.Add("RunWithGun",1);
		MovementOfCharacter.Add("RunHandBack",2);
		MovementOfCharacter.Add("Talking_1",8);
		MovementOfCharacter.Add("Talking_2",7);
		MovementOfCharacter.Add("Walk",0);
		MovementOfCharacter.Add("WalkCarryBox",1);
		MovementOfCharacter.Add("WalkPhone",3);
		MovementOfCharacter.Add("WalkWithGun",2);
		
		MovementOfCharacter.Add("ShootOnce",0);
		MovementOfCharacter.Add("ShootGrenade",4);
		MovementOfCharacter.Add("ShootBurstLong",3);
		MovementOfCharacter.Add("ShootAdditive",1);
		MovementOfCharacter.Add("ShootBurst",2);
		
		MovementOfCharacter.Add("Thinking",9);
		MovementOfCharacter.Add("DeadLeft",0);
		MovementOfCharacter.Add("DeadRight",1);
		MovementOfCharacter.Add("DeadBurst",2);
		MovementOfCharacter.Add("HitLeft",1);
		MovementOfCharacter.Add("HitRight",2);
		MovementOfCharacter.Add("HitFront",0);
			
	}


	/// <summary>
	/// If no Animator is found, the error is logged, the table stays empty and Anim stays null, so
	/// later animator calls fail.
	/// </summary>
	void Start ()
	{
		if (GetComponent<Animator>()) {
			Anim = GetComponent<Animator>();
			setupIDS();
			
		} else if (GetComponentInChildren<Animator>()) {
			Anim = GetComponentInChildren<Animator>();
			setupIDS();
		} else {
			Debug.LogError("animator Not Found! ~Studio");
		}
		
		// Without a hoMove on this object, the inspector-assigned Controller is kept.
		if (GetComponent<hoMove>()) {
			Controller = GetComponent<hoMove>();
		}
		
		// Only civilians start an activity here. Other kinds keep the Animator's default state
		// until alerted or until CheckAction runs.
		if (TypeOfCharacter == CharacterBehaviour.kind.Civilian) {
			_BeEasy();
		}
		
		// An AudioSource on this object replaces the one assigned in the inspector, which is kept
		// when the object has none.
		if (GetComponent<AudioSource>()) {
			Asources = gameObject.GetComponent<AudioSource>();
		}
	}

	public void pickRandomPath ()
	{
		// The int overload of Random.Range excludes its maximum, so any index from 0 to Length-1
		// can be picked.
		Controller.pathContainer = paths [Random.Range (0, paths.Length)];
	}

	/// <summary>
	/// Callers pass the TryGetValue result as boolOfAnim. A name missing from the table therefore
	/// sets the bool false and the ID to 0 instead of playing a pose.
	/// </summary>
	void SetCurrentMovement (string AnimName, bool boolOfAnim, string IDName , int ID)
	{
		resetAll ();
		Anim.SetBool (AnimName, boolOfAnim);
		Anim.SetFloat (IDName, ID);
	}

	/// <summary>
	/// Trigger_ID picks which one-shot animation the Trigger parameter plays.
	/// </summary>
	void setTrigger (string TriggerName, int ID)
	{
		Anim.SetTrigger (TriggerName);
		Anim.SetFloat ("Trigger_ID", ID);
	}

	/// <summary>
	/// Clears only the first true bool, checked in the order stand, walk, run, dead, shoot. If two
	/// are true, the second stays set.
	/// </summary>
	void resetAll ()
	{
		if (Anim.GetBool ("CanStand")) {
			Anim.SetBool ("CanStand", false);
			Anim.SetFloat ("Stand_ID",0);
		} else if (Anim.GetBool ("CanWalk")) {
			Anim.SetBool ("CanWalk", false);
			Anim.SetFloat("Walk_ID",0);
		} else if (Anim.GetBool ("CanRun")) {
			Anim.SetBool ("CanRun", false);
			Anim.SetFloat("Run_ID",0);
		} else if (Anim.GetBool ("CanDead")) {
			Anim.SetBool ("CanDead", false);
			Anim.SetFloat("Death_ID",0);
		} 
		else if (Anim.GetBool ("CanShoot")) {
			Anim.SetBool ("CanShoot", false);
			Anim.SetFloat("Shoot_ID",0);
		}
		
		Anim.SetFloat ("Trigger_ID", 0);

	}

	void _Standing ()
	{
		// Pauses movement at once; stoper sets the speed to 0 after 0.2 s.
		stoper ();
		// Stops any running alert or robber sequence so it cannot overwrite this pose on its next
		// step.
		StopAllCoroutines ();
		
		int _ID=0;
		
		MovementOfCharacter.TryGetValue( Stand.ToString(),out _ID);
		
		SetCurrentMovement ("CanStand", MovementOfCharacter.TryGetValue( Stand.ToString() , out _ID ), "Stand_ID",_ID);
	}

	void _Walking ()
	{
		walker ();
		StopAllCoroutines ();
		int _ID=0;
		
		MovementOfCharacter.TryGetValue(Walk.ToString(),out _ID);
		SetCurrentMovement ("CanWalk", MovementOfCharacter.TryGetValue( Walk.ToString() , out _ID ), "Walk_ID",_ID);
		
		
	}

	void _Running ()
	{
		runner ();
		StopAllCoroutines ();
		int _ID=0;
		
		MovementOfCharacter.TryGetValue(Run.ToString(),out _ID);
		SetCurrentMovement ("CanRun", MovementOfCharacter.TryGetValue(Run.ToString() , out _ID ), "Run_ID",_ID);
	}

	void _RunAway ()
	{
		_Running ();
	}

	/// <summary>
	/// Invoke finds its target method by name string, so renaming ChangerWalk, ChangerRun or
	/// ChangerStop silently breaks these calls. StopAllCoroutines does not cancel a pending Invoke.
	/// </summary>
	void walker ()
	{
		Invoke ("ChangerWalk", 0.2f);
		Controller.Resume ();
		
	}

	void runner ()
	{
		Invoke ("ChangerRun", 0.2f);
		Controller.Resume ();
		
	}

	void stoper ()
	{
		Invoke ("ChangerStop", 0.2f);
		Controller.Pause ();
	}

	void ChangerStop ()
	{
		Controller.ChangeSpeed (0);
	}

	void ChangerWalk ()
	{
		
		Controller.ChangeSpeed (walkSpeed);
	}

	void ChangerRun ()
	{
		Controller.ChangeSpeed (runSpeed);
	}

	IEnumerator Alert_Run_Away ()
	{
		
		
		stoper ();
		int _ID = 0;
		
		MovementOfCharacter.TryGetValue("LookAround",out _ID);
		SetCurrentMovement ("CanStand", MovementOfCharacter.TryGetValue("LookAround"  , out _ID ) , "Stand_ID", _ID);
		
		// The character holds the look-around pose for OA_standDelay seconds, then runs with the
		// ID of the Run setting.
		yield return new WaitForSeconds (OA_standDelay);
		
		MovementOfCharacter.TryGetValue(Run.ToString(),out _ID);
		
		// Logs whether the Run setting's name was found in the table.
		print( MovementOfCharacter.TryGetValue(Run.ToString() , out _ID ));
		
		
		
		runner ();
		SetCurrentMovement ("CanRun", MovementOfCharacter.TryGetValue(Run.ToString() , out _ID ), "Run_ID", _ID);
		StopCoroutine (Alert_Run_Away ());
	}

	/// <summary>
	/// Cycles forever: look around, run for OA_runDelay, stand at the hide step, then restart
	/// itself. Any StopAllCoroutines call ends the cycle.
	/// </summary>
	IEnumerator Alert_Run_Hide_Run ()
	{
		int _ID = 0;
		
		MovementOfCharacter.TryGetValue("LookAround",out _ID);
		SetCurrentMovement ("CanStand", MovementOfCharacter.TryGetValue("LookAround" , out _ID ), "Stand_ID", _ID);
		stoper ();
		yield return new WaitForSeconds (OA_standDelay);
		
		MovementOfCharacter.TryGetValue(Run.ToString(),out _ID);
		SetCurrentMovement ("CanRun", MovementOfCharacter.TryGetValue(Run.ToString() , out _ID ), "Run_ID", _ID);
		
		runner ();
		
		yield return new WaitForSeconds (OA_runDelay);
		
		
		
		stoper ();
		MovementOfCharacter.TryGetValue("Hide",out _ID);
		SetCurrentMovement ("CanStand", MovementOfCharacter.TryGetValue("Hide" , out _ID ), "Stand_ID", _ID);
		
		yield return new WaitForSeconds (OA_standDelay);
		
		
		StopCoroutine (Alert_Run_Hide_Run ());
		// Starting a fresh instance makes the sequence loop with no limit on repetitions.
		StartCoroutine (Alert_Run_Hide_Run ());
	}

	IEnumerator Alert_Handsup ()
	{int _ID=0;
		stoper ();
		MovementOfCharacter.TryGetValue("LookAround",out _ID);
		SetCurrentMovement ("CanStand", MovementOfCharacter.TryGetValue("LookAround" , out _ID ), "Stand_ID", _ID);
		
		yield return new WaitForSeconds (OA_standDelay);
		
		MovementOfCharacter.TryGetValue("HandsUp",out _ID);
		SetCurrentMovement ("CanStand", MovementOfCharacter.TryGetValue("HandsUp" , out _ID ), "Stand_ID", _ID);
		StopCoroutine (Alert_Handsup ());
	}

	/// <summary>
	/// Looks around, raises hands, then after a second OA_standDelay plays the death pose chosen by
	/// the Death setting.
	/// </summary>
	IEnumerator Alert_Handsup_dead ()
	{
		int _ID=0;
		stoper ();
		MovementOfCharacter.TryGetValue("LookAround",out _ID);
		SetCurrentMovement ("CanStand", MovementOfCharacter.TryGetValue("LookAround" , out _ID ), "Stand_ID", _ID);
		
		yield return new WaitForSeconds (OA_standDelay);
		
		MovementOfCharacter.TryGetValue("HandsUp",out _ID);
		SetCurrentMovement ("CanStand", MovementOfCharacter.TryGetValue("HandsUp" , out _ID ), "Stand_ID", _ID);
		
		yield return new WaitForSeconds (OA_standDelay);
		
		MovementOfCharacter.TryGetValue(Death.ToString(),out _ID);
		SetCurrentMovement ("CanDead", MovementOfCharacter.TryGetValue(Death.ToString() , out _ID ), "Death_ID", _ID);
		
		StopCoroutine (Alert_Handsup ());
	}

	/// <summary>
	/// Three standing poses in a row, separated by OA_standDelay each, ending kneeling.
	/// </summary>
	IEnumerator Alert_Handsup_Down ()
	{int _ID=0;
		stoper ();
		MovementOfCharacter.TryGetValue("LookAround",out _ID);
		SetCurrentMovement ("CanStand", MovementOfCharacter.TryGetValue("LookAround" , out _ID ), "Stand_ID", _ID);
		yield return new WaitForSeconds (OA_standDelay);
		MovementOfCharacter.TryGetValue("HandsUp",out _ID);
		SetCurrentMovement ("CanStand", MovementOfCharacter.TryGetValue("HandsUp" , out _ID ), "Stand_ID", _ID);
		yield return new WaitForSeconds (OA_standDelay);
		MovementOfCharacter.TryGetValue("KneelDown",out _ID);
		SetCurrentMovement ("CanStand", MovementOfCharacter.TryGetValue("KneelDown" , out _ID ), "Stand_ID", _ID);
		
		StopCoroutine (Alert_Handsup_Down ());
	}

	/// <summary>
	/// Look around, run for OA_runDelay, play the hit reaction from Trigger, stop, then after 1 s
	/// play the death pose and the Died clip.
	/// </summary>
	IEnumerator Alert_Run_Hitting_Dead ()
	{
		int _ID=0;
		
		stoper ();
		MovementOfCharacter.TryGetValue("LookAround",out _ID);
		SetCurrentMovement ("CanStand", MovementOfCharacter.TryGetValue("LookAround" , out _ID ), "Stand_ID", _ID);
		
		yield return new WaitForSeconds (OA_standDelay);
		
		MovementOfCharacter.TryGetValue(Run.ToString(),out _ID);
		SetCurrentMovement ("CanRun", MovementOfCharacter.TryGetValue(Run.ToString() , out _ID ), "Run_ID", _ID);
		
		runner ();
		
		yield return new WaitForSeconds (OA_runDelay);
		
		MovementOfCharacter.TryGetValue(Trigger.ToString(),out _ID);
		setTrigger ("Trigger", _ID);
		
		stoper ();
		yield return new WaitForSeconds (1);
		
		MovementOfCharacter.TryGetValue(Death.ToString(),out _ID);
		SetCurrentMovement ("CanDead", MovementOfCharacter.TryGetValue(Death.ToString() , out _ID ), "Death_ID", _ID);
		
		// Asources must be set by Start or in the inspector before this runs.
		Asources.clip = Died;
		Asources.Play();
		Asources.loop = false;
		StopCoroutine (Alert_Run_Hitting_Dead ());
	}

	/// <summary>
	/// Public entry back to calm: clears alert and restarts the initial activity. Start calls it
	/// for civilians.
	/// </summary>
	public void _BeEasy ()
	{
		resetAll ();
		Alert = false;
		switch (Initial_Activity) {
		case InitialActivity.Standing:
			_Standing ();
			break;
		case InitialActivity.Walking:
			_Walking ();
			break;
		case InitialActivity.Running:
			_Running ();
			break;
		case InitialActivity.Walk_Discuss:
			break;
		case InitialActivity.Walk_Discus_Walk:
			break;
		case InitialActivity.Discussion:
			break;
		}
	}

	/// <summary>
	/// Each coroutine case stops all coroutines first, so only one reaction sequence runs at a
	/// time. Run_Away goes through _Running, which stops them itself.
	/// </summary>
	public void _Alerted ()
	{
		Alert = true;
		switch (OnAlert_Activity) {
		case OnAlertActivity.Run_Away:
			_RunAway ();
			break;
		case OnAlertActivity.Alert_Run_Away:
			StopAllCoroutines ();
			StartCoroutine (Alert_Run_Away ());
			break;
		case OnAlertActivity.Alert_Handsup:
			StopAllCoroutines ();
			StartCoroutine (Alert_Handsup ());
			break;
		case OnAlertActivity.Alert_HandsUp_Dead:
			StopAllCoroutines ();
			StartCoroutine (Alert_Handsup_dead ());
			break;
		case OnAlertActivity.Alert_Handsup_Down:
			StopAllCoroutines ();
			StartCoroutine (Alert_Handsup_Down ());
			break;
		case OnAlertActivity.Alert_Run_Hide_Run:
			StopAllCoroutines ();
			StartCoroutine (Alert_Run_Hide_Run ());
			break;
		case OnAlertActivity.Alert_Run_Hitting_Dead:
			StopAllCoroutines ();
			StartCoroutine (Alert_Run_Hitting_Dead ());
			break;
		}
	}

	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.A)) {
			_Alerted();
		}else if (Input.GetKeyDown(KeyCode.N)) {
			_BeEasy();
		}

		if(TypeOfCharacter == CharacterBehaviour.kind.Robber) {
			
			// canLookTarget mirrors canShooting every frame, so any value set in the inspector is
			// overwritten for robbers.
			canLookTarget = canShooting;
			
			if (canLookTarget) {
				
				if (TargetToShoot != null) {
					
					// The Animator's object is rotated, and it may be a child. When not aiming,
					// its local rotation is reset to identity.
					Anim.gameObject.transform.LookAt(TargetToShoot);
				}
				
				
			} else {
				
				Anim.gameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
				
			}

			if (canShooting) {
				
				// With rateOfShoot 0.2 at 60 fps (deltaTime ≈ 0.0167), a bullet spawns about every
				// 12 frames. Resetting the timer to 0 drops any overshoot.
				timerToShoot += Time.deltaTime;
				
				if (timerToShoot >= rateOfShoot) {
					
					timerToShoot = 0;
					
					Muzzle.gameObject.SetActive(true);
					
					// dir points from the aim point (target plus OffsetPos) to the muzzle.
					// Negating it gives the muzzle-to-target direction used for both the bullet's
					// rotation and its Direction.
					Vector3 dir = Muzzle.position - (TargetToShoot.position+OffsetPos);

					GameObject tempGO = Instantiate(bulletOfRobbers, Muzzle.position, Quaternion.LookRotation(dir *-1));

					tempGO.GetComponent<BulletRobber>().Direction = dir *-1;
					
				}
				
				
				
			}
			
		}
	}

	//Robber

	[Header ("\tRobbers Settings")]
	[Space(20)]
	public Transform TargetToShoot;
	public float rateOfShoot = .2f;
	public Transform Muzzle;
	public Vector3 OffsetPos;
	public bool canLookTarget;

	/// <summary>
	/// Time accumulated since the last robber bullet. Compared with rateOfShoot in Update.
	/// </summary>
	float timerToShoot = 0f;
	/// <summary>
	/// Set only by Robber_Shooting and Robber_Reloading. It gates both aiming and firing in Update.
	/// </summary>
	bool canShooting= false;
	public GameObject bulletOfRobbers;
		
	/// <summary>
	/// Reads the waypoint at the controller's currentPoint and chooses a robber routine by that
	/// waypoint's GameObject name. Any other name does nothing. Each branch stops all coroutines
	/// first, so a new waypoint action replaces the running one.
	/// </summary>
	public void CheckAction () {
		
		
		print("Current point :  " + Controller.pathContainer.waypoints[Controller.currentPoint].name);
		
		if (Controller.pathContainer.waypoints[Controller.currentPoint].name == "WaypointStart") {
			StopAllCoroutines ();
			StartCoroutine (Robber_Reloading ());
			Debug.Log("Reload");
		} else if (Controller.pathContainer.waypoints[Controller.currentPoint].name == "Shoot") {
			StopAllCoroutines ();
			StartCoroutine (Robber_Shooting ());
			Debug.Log("Shoot");
		} else if (Controller.pathContainer.waypoints[Controller.currentPoint].name == "Hide") {
			StopAllCoroutines ();
			StartCoroutine (Robber_Hiding ());
			Debug.Log("hide");
		} else if (Controller.pathContainer.waypoints[Controller.currentPoint].name == "Look") {
			StopAllCoroutines ();
			StartCoroutine (Robber_Looking ());
			Debug.Log("Look");
			
		}
	}


	void Robber_Running ()
	{
		runner ();
		StopAllCoroutines ();
		// Run_ID 3 is RunNormal in the table.
		SetCurrentMovement ("CanRun", true, "Run_ID", 3);
	}

	IEnumerator Robber_Reloading () {
		stoper ();
		canShooting = false;

		// Fires the one-shot with Trigger_ID 7, then waits 2 s before running on.
		setTrigger ("Trigger", 7);
		yield return new WaitForSeconds (2f);

		Robber_Running();
		StopCoroutine (Robber_Reloading ());
	}

	void aiming()
	{
		
	}

	IEnumerator Robber_Shooting () {

		stoper ();
		
		// Shoot_ID 1 is ShootAdditive in the table.
		SetCurrentMovement ("CanShoot", true, "Shoot_ID", 1);

		canShooting = true;

		// With int arguments, Random.Range(3,6) waits 3, 4 or 5 seconds, because the maximum is
		// excluded.
		yield return new WaitForSeconds (Random.Range(3,6));
		
		canShooting = false;
		Robber_Running();
		StopCoroutine (Robber_Shooting ());
	}

	IEnumerator Robber_Hiding () {

		stoper ();
		// Three stand IDs in sequence, held for 1, 3 and 2 s, so the robber runs on after 6 s.
		SetCurrentMovement ("CanStand", true, "Stand_ID", 10);
		yield return new WaitForSeconds (1f);
		SetCurrentMovement ("CanStand", true, "Stand_ID", 11);
		yield return new WaitForSeconds (3f);
		SetCurrentMovement ("CanStand", true, "Stand_ID", 12);
		yield return new WaitForSeconds (2f);
		Robber_Running();
		StopCoroutine (Robber_Hiding ());
	}

	IEnumerator Robber_Looking () {

		stoper ();

		// Stand_ID 1 is LookAround in the table. It is held for 5 s before running.
		SetCurrentMovement ("CanStand", true, "Stand_ID", 1);
		yield return new WaitForSeconds (5f);
		
		Robber_Running();
		StopCoroutine (Robber_Looking ());
	}



	
}
