/*
 * Drives the player character each frame: it picks the nearest active enemy, turns the mesh toward
 * it, switches every child weapon's firing on or off, and chooses animation states, while physics
 * steps turn joystick, keyboard or touch input into a velocity. Update runs GetEnemies before
 * orientation and animation, so both read a fresh target position and enemy count. Damage, death,
 * revival and timed immunity are handled by coroutines that share the renderer list, the cached
 * base colours, the accumulated damage value and a count of running damage flashes. Sounds are
 * fired through PixelSound with an id read from a parent component.
 */
using UnityEngine;
using System.Collections;

public class CharControlller : MonoBehaviour {
	
	private Rigidbody mRigidbody;
	public Transform mesh;
	public Transform PJs;
	public GameObject Invencibility;
	private Vector3 moveDirection;
	private CharInput mInput;
	private int numEnemies;
	/// <summary>
	/// Set in Awake, so if several of these components exist, the one whose Awake runs last is the
	/// one other code reaches.
	/// </summary>
	public static CharControlller instance {get; private set;}
	
	void Awake() {
		instance = this;
	}
	
	[HideInInspector]
	public Transform currentEnemy;
	
	/// <summary>
	/// Keeps the nearest enemy's position even after every enemy is gone, so the character stays
	/// facing the last target instead of snapping back.
	/// </summary>
	public Vector3 lastCurrentEnemyPos;
	/// <summary>
	/// Base colour of each renderer in mRenders, matched by index; damage flashes and immunity
	/// blinking restore these values when they end.
	/// </summary>
	private Color[] currentColors;
	public Renderer[] mRenders;
	/// <summary>
	/// Set by ColorDamage to make any flash loop already running exit, so that the newest hit
	/// restarts the red fade.
	/// </summary>
	private bool stopColor;
	private float damageTime;
	/// <summary>
	/// Number of flash coroutines that are past their start delay and still running; damage only
	/// begins to decay once this returns to zero.
	/// </summary>
	private int activeDamages;
	[HideInInspector]
	public float damage;
	public float speed = 1;
	private Weapon[] mWeapon;
	private bool isDead;
	public bool isTuto;
	private bool shouldUpdate;
	private GameManager mGameManager;
	private Enemy[] enemyList;
	/// <summary>
	/// Tilt applied to PJs, built from the rigidbody velocity by the orientation methods and reset
	/// to identity by Animate when nearly still.
	/// </summary>
	private Quaternion animRot = Quaternion.identity;
	
	public string reLiveParticle = " Explosion ";
	
	public CharAnimGlobal 	animGlobal;
	public CharAnimDown 	animDownState;
	public CharAnimUp 		animUpState;
	
	/// <summary>
	/// Stays -1 unless a MasterAudioID is found above this object in Start; it is passed with every
	/// sound event.
	/// </summary>
	private int _id = -1;
	
	// Use this for initialization
	void Start () {
		if(GetComponentInParent<MasterAudioID>()){
			_id = GetComponentInParent<MasterAudioID> ().ma_ID;
		}
		mGameManager = GameManager.instance;
		mRigidbody = GetComponent<Rigidbody>();
		mInput = CharInput.instance;
		// Only renderers under PJs are tinted by damage and immunity; FindRenders must be called
		// again if that hierarchy changes, or the colour arrays go out of step.
		mRenders = PJs.GetComponentsInChildren<Renderer>();
		currentColors = new Color[mRenders.Length];
		int i = 0;
		foreach(Renderer m in mRenders) {
			if(m.material)
				currentColors[i] = m.material.GetColor("_Color");
			i ++;
		}
		
		currentEnemy = null;
		mWeapon = GetComponentsInChildren<Weapon>();
		// This disables collisions between layers 10 and 11 for the whole physics scene, not only
		// for this object.
		Physics.IgnoreLayerCollision(10,11,true);
		animGlobal = CharAnimGlobal.None;
		
		// Gives the facing code a target before any enemy has been seen.
		lastCurrentEnemyPos = new Vector3(0,0,-1);
	}
	
	public void FindWeapons(){
		mWeapon = GetComponentsInChildren<Weapon>();
	}
	
	
	public void FindRenders () {
		StartCoroutine (_FindRenders());
	}
	
	/// <summary>
	/// Waiting one frame lets hierarchy changes made this frame, such as deferred Destroy calls,
	/// take effect before the renderers are collected again.
	/// </summary>
	IEnumerator _FindRenders () {
		yield return null;
		mRenders = PJs.GetComponentsInChildren<Renderer>();
		currentColors = new Color[mRenders.Length];
		int i = 0;
		foreach(Renderer m in mRenders) {
			currentColors[i] = m.material.GetColor("_Color");
			i ++;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Order matters: the target and enemy count must be updated before orientation and
		// animation read them.
		GetEnemies();
		OrientationAllDir_secondversion ();
		Animate();
		shouldUpdate = true;
	}
	
	
	
	/// <summary>
	/// Builds moveDirection for FixedUpdate from the virtual joystick when joystick mode is on,
	/// otherwise from the keyboard axes, and falls back to the touch direction when neither gives
	/// movement. Each axis is scaled by 1.73 and the vector is held to length 3 at most; a full
	/// diagonal of (1,0,1) gives (1.73,0,1.73), whose squared length of about 5.99 is under both
	/// limits and so passes unchanged.
	/// </summary>
	void GetInput () {
		float currentSpeed = speed;
		if(VirtualJoy.instance != null && GameGlobal.Instance != null && GameGlobal.Instance.gameProgress.useJoystick == 1)
		{
			moveDirection = new Vector3(VirtualJoy.x*1.73f, 0, VirtualJoy.y*1.73f);
			if(moveDirection.sqrMagnitude > 6)
			{
				moveDirection = moveDirection.normalized*3f; 
			}
			// A zero joystick vector hands control to the keyboard axes, so both sources work
			// while joystick mode is on.
			if(moveDirection == Vector3.zero)
			{
				moveDirection = new Vector3(Input.GetAxis("Horizontal")*1.73f, 0, Input.GetAxis("Vertical")*1.73f);
				if(moveDirection.sqrMagnitude > 6)
				{
					moveDirection = moveDirection.normalized*3f; 
				}
			}
			
		}
		else
		{
			// Only this branch calls ForceUpdate, before mInput.direction is read further down for
			// touch movement.
			mInput.ForceUpdate();
			moveDirection = new Vector3(Input.GetAxis("Horizontal")*1.73f, 0, Input.GetAxis("Vertical")*1.73f);
			if(moveDirection.sqrMagnitude > 3*3)
			{
				moveDirection = moveDirection.normalized*3f; 
			}
			
		}
		
		// Touch or swipe direction is used only when joystick mode is off (or there is no global
		// object) and no axis is held. It moves faster, at speed + 3.
		if(moveDirection == Vector3.zero && (GameGlobal.Instance == null || GameGlobal.Instance.gameProgress.useJoystick == 0))
		{
			
			Vector3 temp = mInput.direction;
			if(temp.sqrMagnitude > 3*3)
			{
				temp = temp.normalized*3f;
			}
			moveDirection = temp;
			currentSpeed = speed + 3;
		}
		
		// Turns the direction into a target velocity; with speed 1 and a fixed step of 0.02 the
		// factor is 0.4, so a full axis of 1.73 becomes about 0.69.
		moveDirection *= currentSpeed * Time.fixedDeltaTime * 20;
		
		// Outside the InGame state the character holds still, whatever the input says.
		if(mGameManager != null && mGameManager.gameState != GameManager.GameState.InGame)
		{
			moveDirection = Vector3.zero;
		}
	}
	
	/// <summary>
	/// Physics-rate part of the character: a dead character has its weapons silenced and its
	/// velocity zeroed; otherwise input is read and applied.
	/// </summary>
	void FixedUpdate () {
		if(isDead) {
			foreach(Weapon w in mWeapon){
				w.shouldFire = false;
			}
			mRigidbody.velocity = Vector3.zero;
			return;
		}
		
		GetInput();
		// A velocity change of target minus current replaces the velocity with moveDirection
		// outright, regardless of mass, so movement has no acceleration ramp and the y component
		// is set to zero.
		mRigidbody.AddForce(moveDirection - mRigidbody.velocity, ForceMode.VelocityChange);
		shouldUpdate = false;
	}
	
	/// <summary>
	/// Four-way facing: of forward, back, right and left, it picks the one closest to the direction
	/// of lastCurrentEnemyPos and turns the mesh to it, tilting PJs with a lean built from velocity
	/// in that facing's frame.
	/// </summary>
	void Orientation () {
		if(isDead) {
			foreach(Weapon w in mWeapon){
				w.shouldFire = false;
			}
			PJs.localRotation = Quaternion.Lerp(PJs.localRotation, Quaternion.identity, Time.deltaTime*10);
			return;
		}
		
		float speedAnim = 0.75f;
		if(numEnemies == 0){
			foreach(Weapon w in mWeapon){
				w.shouldFire = false;
			}
		} else {
			foreach(Weapon w in mWeapon){
				w.shouldFire = true;
			}
		}
		
		Quaternion dir = Quaternion.LookRotation(lastCurrentEnemyPos-transform.position, Vector3.up);
		
		Quaternion forward 	= Quaternion.LookRotation(Vector3.forward, Vector3.up);
		Quaternion forward2 = Quaternion.LookRotation(Vector3.forward * -1, Vector3.up);
		Quaternion right 	= Quaternion.LookRotation(Vector3.right, Vector3.up);
		Quaternion right2 	= Quaternion.LookRotation(Vector3.right *-1, Vector3.up);
		
		Quaternion orientation = Quaternion.LookRotation(Vector3.forward * -1, Vector3.up);
			
		float angle = 1000;
		{
			// Comparisons are strict, so on a tie the direction tested first is kept.
			if(Quaternion.Angle(forward, dir) < angle) {
				angle = Quaternion.Angle(forward, dir);
				orientation = forward;
				animRot = Quaternion.Euler(mRigidbody.velocity.z*speedAnim, 0, -mRigidbody.velocity.x*speedAnim);
			} 
			if(Quaternion.Angle(forward2, dir) < angle) {
				angle = Quaternion.Angle(forward2, dir) ;
				orientation = forward2;
				animRot = Quaternion.Euler(-mRigidbody.velocity.z*speedAnim, 0, mRigidbody.velocity.x*speedAnim);
			}
			if(Quaternion.Angle(right, dir) < angle) {
				angle = Quaternion.Angle(right, dir);
				orientation = right;
				animRot = Quaternion.Euler(mRigidbody.velocity.x*speedAnim, 0, mRigidbody.velocity.z*speedAnim);
			} 
			if(Quaternion.Angle(right2, dir) < angle){
				angle = Quaternion.Angle(right2, dir);
				orientation = right2;
				animRot = Quaternion.Euler(-mRigidbody.velocity.x*speedAnim, 0, -mRigidbody.velocity.z*speedAnim);
			} 
		}
		
		mesh.rotation = Quaternion.Lerp(mesh.rotation, orientation, Time.deltaTime*15);
		// Below a squared speed of 5 the lean eases back to upright at rate 2; faster than that it
		// follows animRot at rate 10.
		if(mRigidbody.velocity.sqrMagnitude < 5)
		{
			animRot = Quaternion.Euler(0, 0, 0);
			PJs.localRotation = Quaternion.Lerp(PJs.localRotation, animRot, Time.deltaTime*2);
		}
		else
			PJs.localRotation = Quaternion.Lerp(PJs.localRotation, animRot, Time.deltaTime*10);
	}
	
	/// <summary>
	/// Same selection as Orientation, with the four diagonals added; for a diagonal the lean
	/// combines the two tilts of the axes it lies between.
	/// </summary>
	void Orientation8Dir () {
		if(isDead) {
			foreach(Weapon w in mWeapon){
				w.shouldFire = false;
			}
			PJs.localRotation = Quaternion.Lerp(PJs.localRotation, Quaternion.identity, Time.deltaTime*10);
			return;
		}
		
		float speedAnim = 0.75f;
		
		if(numEnemies == 0){
			foreach(Weapon w in mWeapon){
				w.shouldFire = false;
			}
		} else {
			foreach(Weapon w in mWeapon){
				w.shouldFire = true;
			}
		}
		
		Quaternion dir = Quaternion.LookRotation(lastCurrentEnemyPos-transform.position, Vector3.up);
		
		Quaternion forward 	= Quaternion.LookRotation(Vector3.forward, Vector3.up);
		Quaternion forward2 = Quaternion.LookRotation(Vector3.forward * -1, Vector3.up);
		Quaternion right 	= Quaternion.LookRotation(Vector3.right, Vector3.up);
		Quaternion right2 	= Quaternion.LookRotation(Vector3.right *-1, Vector3.up);

		Quaternion forwardRight 	= Quaternion.LookRotation(Vector3.forward+Vector3.right, Vector3.up);
		Quaternion forwardLeft 		= Quaternion.LookRotation(Vector3.forward+Vector3.left, Vector3.up);
		Quaternion backForwardRight 	= Quaternion.LookRotation(Vector3.forward * -1+Vector3.right, Vector3.up);
		Quaternion backForwardLeft 		= Quaternion.LookRotation(Vector3.forward * -1+Vector3.left, Vector3.up);
		
		Quaternion orientation = Quaternion.LookRotation(Vector3.forward * -1, Vector3.up);
			
		float angle = 1000;
		{
			if(Quaternion.Angle(forward, dir) < angle) {
				angle = Quaternion.Angle(forward, dir);
				orientation = forward;
				animRot = Quaternion.Euler(mRigidbody.velocity.z*speedAnim, 0, -mRigidbody.velocity.x*speedAnim);
			} 
			if(Quaternion.Angle(forward2, dir) < angle) {
				angle = Quaternion.Angle(forward2, dir) ;
				orientation = forward2;
				animRot = Quaternion.Euler(-mRigidbody.velocity.z*speedAnim, 0, mRigidbody.velocity.x*speedAnim);
			}
			if(Quaternion.Angle(right, dir) < angle) {
				angle = Quaternion.Angle(right, dir);
				orientation = right;
				animRot = Quaternion.Euler(mRigidbody.velocity.x*speedAnim, 0, mRigidbody.velocity.z*speedAnim);
			} 
			if(Quaternion.Angle(right2, dir) < angle){
				angle = Quaternion.Angle(right2, dir);
				orientation = right2;
				animRot = Quaternion.Euler(-mRigidbody.velocity.x*speedAnim, 0, -mRigidbody.velocity.z*speedAnim);
			} 
			if(Quaternion.Angle(forwardRight, dir) < angle){
				angle = Quaternion.Angle(forwardRight, dir);
				orientation = forwardRight;
				animRot = Quaternion.Euler(mRigidbody.velocity.z*speedAnim, 0, -mRigidbody.velocity.x*speedAnim) * Quaternion.Euler(mRigidbody.velocity.x*speedAnim, 0, mRigidbody.velocity.z*speedAnim);
			} 
			if(Quaternion.Angle(forwardLeft, dir) < angle){
				angle = Quaternion.Angle(forwardLeft, dir);
				orientation = forwardLeft;
				animRot = Quaternion.Euler(mRigidbody.velocity.z*speedAnim, 0, -mRigidbody.velocity.x*speedAnim) * Quaternion.Euler(-mRigidbody.velocity.x*speedAnim, 0, -mRigidbody.velocity.z*speedAnim);
			} 
			if(Quaternion.Angle(backForwardRight, dir) < angle){
				angle = Quaternion.Angle(backForwardRight, dir);
				orientation = backForwardRight;
				animRot = Quaternion.Euler(-mRigidbody.velocity.z*speedAnim, 0, mRigidbody.velocity.x*speedAnim) * Quaternion.Euler(mRigidbody.velocity.x*speedAnim, 0, mRigidbody.velocity.z*speedAnim);
			} 
			if(Quaternion.Angle(backForwardLeft, dir) < angle){
				angle = Quaternion.Angle(backForwardLeft, dir);
				orientation = backForwardLeft;
				animRot = Quaternion.Euler(-mRigidbody.velocity.z*speedAnim, 0, mRigidbody.velocity.x*speedAnim) * Quaternion.Euler(-mRigidbody.velocity.x*speedAnim, 0, -mRigidbody.velocity.z*speedAnim);
			} 
		}
		
		mesh.rotation = Quaternion.Lerp(mesh.rotation, orientation, Time.deltaTime*15);
		if(mRigidbody.velocity.sqrMagnitude < 5)
		{
			animRot = Quaternion.Euler(0, 0, 0);
			PJs.localRotation = Quaternion.Lerp(PJs.localRotation, animRot, Time.deltaTime*2);
		}
		else
			PJs.localRotation = Quaternion.Lerp(PJs.localRotation, animRot, Time.deltaTime*10);
	}
	
	/// <summary>
	/// Facing method run each frame by Update. If dead, it turns the weapons off and lets PJs
	/// settle upright. Otherwise the weapons fire only while enemies exist, the mesh turns straight
	/// toward the target on the ground plane, and the lean is taken from whichever of the eight
	/// compass directions is nearest that target.
	/// </summary>
	void OrientationAllDir_secondversion () {
		if(isDead) {
			foreach(Weapon w in mWeapon){
				w.shouldFire = false;
			}
			PJs.localRotation = Quaternion.Lerp(PJs.localRotation, Quaternion.identity, Time.deltaTime*10);
			return;
		}
		
		float speedAnim = 0.75f;
		
		if(numEnemies == 0){
			foreach(Weapon w in mWeapon){
				w.shouldFire = false;
			}
		} else {
			foreach(Weapon w in mWeapon){
				w.shouldFire = true;
			}
		}	
		// Removing height keeps the turn purely about the vertical axis, so an enemy above or
		// below does not pitch the mesh.
		Vector3 posEnemy = lastCurrentEnemyPos;
		Vector3 posPlayer = transform.position;
		posEnemy.y = 0;
		posPlayer.y = 0;
		Vector3 dirEnemy = posEnemy-posPlayer;
		dirEnemy.y = 0;
		Quaternion dir = Quaternion.LookRotation(dirEnemy, Vector3.up);
		
		Quaternion forward 	= Quaternion.LookRotation(Vector3.forward, Vector3.up);
		Quaternion forward2 = Quaternion.LookRotation(Vector3.forward * -1, Vector3.up);
		Quaternion right 	= Quaternion.LookRotation(Vector3.right, Vector3.up);
		Quaternion right2 	= Quaternion.LookRotation(Vector3.right *-1, Vector3.up);

		Quaternion forwardRight 	= Quaternion.LookRotation(Vector3.forward+Vector3.right, Vector3.up);
		Quaternion forwardLeft 		= Quaternion.LookRotation(Vector3.forward+Vector3.left, Vector3.up);
		Quaternion backForwardRight 	= Quaternion.LookRotation(Vector3.forward * -1+Vector3.right, Vector3.up);
		Quaternion backForwardLeft 		= Quaternion.LookRotation(Vector3.forward * -1+Vector3.left, Vector3.up);
		
		Quaternion orientation = Quaternion.LookRotation(Vector3.forward * -1, Vector3.up);
			
		float angle = 1000;

		// Each test that finds a smaller angle replaces the lean; the last direction to win sets
		// animRot. For a target due east, right gives 0 degrees and the diagonals 45, so the lean
		// uses the velocity tilt of right.
		if(Quaternion.Angle(forward, dir) < angle) {
			angle = Quaternion.Angle(forward, dir);
			orientation = forward;
			animRot = Quaternion.Euler(mRigidbody.velocity.z*speedAnim, 0, -mRigidbody.velocity.x*speedAnim);
		} 
		if(Quaternion.Angle(forward2, dir) < angle) {
			angle = Quaternion.Angle(forward2, dir);
			orientation = forward2;
			animRot = Quaternion.Euler(-mRigidbody.velocity.z*speedAnim, 0, mRigidbody.velocity.x*speedAnim);
		}
		if(Quaternion.Angle(right, dir) < angle) {
			angle = Quaternion.Angle(right, dir);
			orientation = right;
			animRot = Quaternion.Euler(mRigidbody.velocity.x*speedAnim, 0, mRigidbody.velocity.z*speedAnim);
		} 
		if(Quaternion.Angle(right2, dir) < angle){
			angle = Quaternion.Angle(right2, dir);
			orientation = right2;
			animRot = Quaternion.Euler(-mRigidbody.velocity.x*speedAnim, 0, -mRigidbody.velocity.z*speedAnim);
		} 
		if(Quaternion.Angle(forwardRight, dir) < angle){
			angle = Quaternion.Angle(forwardRight, dir);
			orientation = forwardRight;
			animRot = Quaternion.Euler(mRigidbody.velocity.z*speedAnim, 0, -mRigidbody.velocity.x*speedAnim) * Quaternion.Euler(mRigidbody.velocity.x*speedAnim, 0, mRigidbody.velocity.z*speedAnim);
		} 
		if(Quaternion.Angle(forwardLeft, dir) < angle){
			angle = Quaternion.Angle(forwardLeft, dir);
			orientation = forwardLeft;
			animRot = Quaternion.Euler(mRigidbody.velocity.z*speedAnim, 0, -mRigidbody.velocity.x*speedAnim) * Quaternion.Euler(-mRigidbody.velocity.x*speedAnim, 0, -mRigidbody.velocity.z*speedAnim);
		} 
		if(Quaternion.Angle(backForwardRight, dir) < angle){
			angle = Quaternion.Angle(backForwardRight, dir);
			orientation = backForwardRight;
			animRot = Quaternion.Euler(-mRigidbody.velocity.z*speedAnim, 0, mRigidbody.velocity.x*speedAnim) * Quaternion.Euler(mRigidbody.velocity.x*speedAnim, 0, mRigidbody.velocity.z*speedAnim);
		} 
		if(Quaternion.Angle(backForwardLeft, dir) < angle){
			angle = Quaternion.Angle(backForwardLeft, dir);
			orientation = backForwardLeft;
			animRot = Quaternion.Euler(-mRigidbody.velocity.z*speedAnim, 0, mRigidbody.velocity.x*speedAnim) * Quaternion.Euler(-mRigidbody.velocity.x*speedAnim, 0, -mRigidbody.velocity.z*speedAnim);
		} 
		
		// The mesh follows the exact target direction, while the eight-way choice above sets only
		// the lean; the lerp at rate 15 gives a short ease instead of a snap.
		mesh.rotation = Quaternion.Lerp(mesh.rotation, dir, Time.deltaTime*15);
		// Below a squared speed of 5 the lean is dropped and PJs relaxes slowly; at speed it
		// tracks the lean quickly.
		if(mRigidbody.velocity.sqrMagnitude < 5)
		{
			animRot = Quaternion.Euler(0, 0, 0);
			PJs.localRotation = Quaternion.Lerp(PJs.localRotation, animRot, Time.deltaTime*2);
		}
		else
			PJs.localRotation = Quaternion.Lerp(PJs.localRotation, animRot, Time.deltaTime*10);
	}
	
	/// <summary>
	/// Same steps as OrientationAllDir_secondversion: ground-plane target, eight-way lean choice,
	/// mesh turned straight at the target.
	/// </summary>
	void OrientationAllDir () {
		if(isDead) {
			foreach(Weapon w in mWeapon){
				w.shouldFire = false;
			}
			PJs.localRotation = Quaternion.Lerp(PJs.localRotation, Quaternion.identity, Time.deltaTime*10);
			return;
		}
		
		float speedAnim = 0.75f;
		
		if(numEnemies == 0){
			foreach(Weapon w in mWeapon){
				w.shouldFire = false;
			}
		} else {
			foreach(Weapon w in mWeapon){
				w.shouldFire = true;
			}
		}	
		Vector3 posEnemy = lastCurrentEnemyPos;
		Vector3 posPlayer = transform.position;
		posEnemy.y = 0;
		posPlayer.y = 0;
		Vector3 dirEnemy = posEnemy-posPlayer;
		dirEnemy.y = 0;
		Quaternion dir = Quaternion.LookRotation(dirEnemy, Vector3.up);
		
		Quaternion forward 	= Quaternion.LookRotation(Vector3.forward, Vector3.up);
		Quaternion forward2 = Quaternion.LookRotation(Vector3.forward * -1, Vector3.up);
		Quaternion right 	= Quaternion.LookRotation(Vector3.right, Vector3.up);
		Quaternion right2 	= Quaternion.LookRotation(Vector3.right *-1, Vector3.up);

		Quaternion forwardRight 	= Quaternion.LookRotation(Vector3.forward+Vector3.right, Vector3.up);
		Quaternion forwardLeft 		= Quaternion.LookRotation(Vector3.forward+Vector3.left, Vector3.up);
		Quaternion backForwardRight 	= Quaternion.LookRotation(Vector3.forward * -1+Vector3.right, Vector3.up);
		Quaternion backForwardLeft 		= Quaternion.LookRotation(Vector3.forward * -1+Vector3.left, Vector3.up);
		
		Quaternion orientation = Quaternion.LookRotation(Vector3.forward * -1, Vector3.up);
			
		float angle = 1000;
		{
			if(Quaternion.Angle(forward, dir) < angle) {
				angle = Quaternion.Angle(forward, dir);
				orientation = forward;
				animRot = Quaternion.Euler(mRigidbody.velocity.z*speedAnim, 0, -mRigidbody.velocity.x*speedAnim);
			} 
			if(Quaternion.Angle(forward2, dir) < angle) {
				angle = Quaternion.Angle(forward2, dir);
				orientation = forward2;
				animRot = Quaternion.Euler(-mRigidbody.velocity.z*speedAnim, 0, mRigidbody.velocity.x*speedAnim);
			}
			if(Quaternion.Angle(right, dir) < angle) {
				angle = Quaternion.Angle(right, dir);
				orientation = right;
				animRot = Quaternion.Euler(mRigidbody.velocity.x*speedAnim, 0, mRigidbody.velocity.z*speedAnim);
			} 
			if(Quaternion.Angle(right2, dir) < angle){
				angle = Quaternion.Angle(right2, dir);
				orientation = right2;
				animRot = Quaternion.Euler(-mRigidbody.velocity.x*speedAnim, 0, -mRigidbody.velocity.z*speedAnim);
			} 
			if(Quaternion.Angle(forwardRight, dir) < angle){
				angle = Quaternion.Angle(forwardRight, dir);
				orientation = forwardRight;
				animRot = Quaternion.Euler(mRigidbody.velocity.z*speedAnim, 0, -mRigidbody.velocity.x*speedAnim) * Quaternion.Euler(mRigidbody.velocity.x*speedAnim, 0, mRigidbody.velocity.z*speedAnim);
			} 
			if(Quaternion.Angle(forwardLeft, dir) < angle){
				angle = Quaternion.Angle(forwardLeft, dir);
				orientation = forwardLeft;
				animRot = Quaternion.Euler(mRigidbody.velocity.z*speedAnim, 0, -mRigidbody.velocity.x*speedAnim) * Quaternion.Euler(-mRigidbody.velocity.x*speedAnim, 0, -mRigidbody.velocity.z*speedAnim);
			} 
			if(Quaternion.Angle(backForwardRight, dir) < angle){
				angle = Quaternion.Angle(backForwardRight, dir);
				orientation = backForwardRight;
				animRot = Quaternion.Euler(-mRigidbody.velocity.z*speedAnim, 0, mRigidbody.velocity.x*speedAnim) * Quaternion.Euler(mRigidbody.velocity.x*speedAnim, 0, mRigidbody.velocity.z*speedAnim);
			} 
			if(Quaternion.Angle(backForwardLeft, dir) < angle){
				angle = Quaternion.Angle(backForwardLeft, dir);
				orientation = backForwardLeft;
				animRot = Quaternion.Euler(-mRigidbody.velocity.z*speedAnim, 0, mRigidbody.velocity.x*speedAnim) * Quaternion.Euler(-mRigidbody.velocity.x*speedAnim, 0, -mRigidbody.velocity.z*speedAnim);
			} 
		}
		
		mesh.rotation = Quaternion.Lerp(mesh.rotation, dir, Time.deltaTime*15);
		if(mRigidbody.velocity.sqrMagnitude < 5)
		{
			animRot = Quaternion.Euler(0, 0, 0);
			PJs.localRotation = Quaternion.Lerp(PJs.localRotation, animRot, Time.deltaTime*2);
		}
		else
			PJs.localRotation = Quaternion.Lerp(PJs.localRotation, animRot, Time.deltaTime*10);
	}
	
	/// <summary>
	/// Sets the upper animation state from whether enemies exist and the lower state from the
	/// movement direction relative to the mesh.
	/// </summary>
	void Animate () {
		if (numEnemies == 0 ){
			animUpState = CharAnimUp.Idle;
		} else {
			animUpState = CharAnimUp.Shoot;
		}
		
		// Dot products with the mesh axes tell whether the character moves mostly along its facing
		// or across it; moving exactly along mesh.forward gives forward 1 and right 0, so the
		// state is Up.
		float forward = Vector3.Dot(mRigidbody.velocity.normalized, mesh.forward);
		float right = Vector3.Dot(mRigidbody.velocity.normalized, mesh.right);
		// Below a squared speed of 0.5 the legs stop; between 0.5 and 5 the early return below
		// keeps the previous lower state, which avoids flicker at low speed.
		if(mRigidbody.velocity.sqrMagnitude < 0.5f)
		{
			animDownState = CharAnimDown.None;
			animRot = Quaternion.Euler(0, 0, 0);
		}
		if(mRigidbody.velocity.sqrMagnitude < 5)
			return;
		if (Mathf.Abs(forward) > Mathf.Abs(right)) {
			if (forward > 0) {
				animDownState = CharAnimDown.Up;
			}
			else if (forward < -0){
				animDownState = CharAnimDown.Down;
			}
		}
		else {
			if (right > 0) {
				animDownState = CharAnimDown.Right;
			}
			else if (right < -0){
				animDownState = CharAnimDown.Left;
			}
		}
	}
	
	/// <summary>
	/// Counts the active enemies in Sector.currentEnemies and remembers the closest one by squared
	/// distance; with none active, currentEnemy becomes null and the count 0.
	/// </summary>
	void GetEnemies () {
		numEnemies = 0;
		// Squared distance, so only enemies closer than 1000 units can be chosen; farther ones
		// still add to numEnemies.
		float distance = 1000000f;
		currentEnemy = null;
		foreach(Enemy e in Sector.currentEnemies){
			if(e.gameObject.activeInHierarchy)
			{
				float d = (e.transform.position - transform.position).sqrMagnitude;
				if(d < distance) {
					distance = d;
					currentEnemy = e.transform;
					lastCurrentEnemyPos = e.transform.position;
				}  
				numEnemies ++;
			}
		} 
	}
	
	/// <summary>
	/// Applies one hit unless the character is dead or the isTuto flag is set; amount is not read.
	/// Each hit also calls RemoveWeaponLevel and plays the pain sound.
	/// </summary>
	public void Damage (float amount) {
		if(isDead || isTuto)
			return;
		GameManager.instance.RemoveWeaponLevel();
		PixelSound.FireEvent("character_pain\uFEFF", transform.position,_id);
		
		// On difficulty 1 it takes three hits in quick succession to reach 3; on other
		// difficulties two hits of 1.5 are enough.
		if(Sector.instance.GetDifficult() == 1)
		{
			damage += 1;
		}
		else
		{
			damage += 1.5f;
		}
		
		// Death is checked after the clamp, and the red flash still starts for the killing hit.
		damage = Mathf.Clamp(damage, 0, 3);
		if(damage >= 3) {
			Died();
		}
		
		ColorDamage();
	}
	
	public void ColorDamage () {
		stopColor = true;
		StartCoroutine (_ColorDamage ());
	}
	
	/// <summary>
	/// Flashes the renderers red and fades them back to their base colours over at most 2 seconds.
	/// When the last running flash ends, the colours are set exactly and damage decay begins.
	/// </summary>
	protected IEnumerator _ColorDamage () {
		// Two frames give older flash loops time to see stopColor and exit before this one clears
		// the flag.
		yield return null;
		yield return null;
		stopColor = false;
		float mTime = 2f;
		Color[] _mColors = new Color[mRenders.Length];
		for(int i = 0; i < mRenders.Length; i ++) {
			_mColors[i] = Color.red;
		}
		
		// Vibration is skipped on the Windows editor and player only.
		if(Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.WindowsPlayer)
			Handheld.Vibrate();
		
		activeDamages ++;
		while(!stopColor && mTime > 0) {
			if(isTuto)
				break;
			int i = 0;
			foreach(Renderer m in mRenders) {
				if(m != null) {
					m.material.SetColor("_Color", _mColors[i]);
					// Each frame the stored colour moves a fraction of Time.deltaTime times 2
					// toward the base colour, so the red fades quickly at first and then more
					// slowly.
					_mColors[i] = Color.Lerp(_mColors[i], currentColors[i], Time.deltaTime*2);
				}
				i ++;
			}
			
			mTime -= Time.deltaTime;
			yield return null;
		}
		activeDamages --;
		
		// Only the last active flash starts decay and restores the colours, so overlapping hits do
		// not fight over the renderer colours.
		if(activeDamages == 0) {
			StartCoroutine(ResetDamage());
			
			int i = 0;
			foreach(Renderer m in mRenders) {
				if(m != null) {
					_mColors[i] = currentColors[i];
					m.material.SetColor("_Color", _mColors[i]);
				}
				i ++;
			}
		} 
	}
	
	/// <summary>
	/// Lowers damage by 0.5 per second while the character is alive and no flash is running; from 2
	/// it would take 4 seconds to reach 0. A new hit stops it, and the hit's own flash restarts it
	/// when done.
	/// </summary>
	protected IEnumerator ResetDamage () {
		while(!isDead && activeDamages == 0 && damage > 0) {
			damage -= Time.deltaTime*.5f;
			yield return null;
		}
		if(damage < 0) 
			damage = 0;
	}
	
	public enum CharAnimDown { Right, Left, Up, Down, None } 
	public enum CharAnimUp { Idle, Shoot }
	public enum CharAnimGlobal { Died, ReLive, None }
	
	/// <summary>
	/// Freezes the body by making it kinematic, widens the capsule radius to 2, paints all
	/// renderers red and hands off to the game manager after a delay.
	/// </summary>
	void Died () {
		isDead = true;
		mRigidbody.isKinematic = true;
		GetComponent<CapsuleCollider>().radius = 2f;
		foreach(Renderer m in mRenders) {
			m.material.SetColor("_Color", Color.red);
		}
		PixelSound.FireEvent("character_death\uFEFF", transform.position,_id);
		animGlobal = CharAnimGlobal.Died;
		StartCoroutine(ResetLevel());
	}
	
	/// <summary>
	/// Leaves 2 seconds for the death to play out before PreEndGame is called.
	/// </summary>
	IEnumerator ResetLevel () {
		yield return new WaitForSeconds(2);
		GameManager.instance.PreEndGame();
	}
	
	public void ComeBackToLife () {
		StartCoroutine(_ComeBackToLIfe());
	}
	
	/// <summary>
	/// Revival sequence: play the revive animation, trigger the blast after 0.8 seconds, and
	/// restore physics and the 0.5 capsule radius 0.5 seconds later.
	/// </summary>
	IEnumerator _ComeBackToLIfe () {

		damage = 0;
		PixelSound.FireEvent("character_revive\uFEFF", transform.position,_id);

		animGlobal = CharAnimGlobal.ReLive;
		yield return new WaitForSeconds(.8f);

		BackToLIfeExplosion();

		yield return new WaitForSeconds(.5f);
		animGlobal = CharAnimGlobal.None;
		GetComponent<CapsuleCollider>().radius = 0.5f;
		isDead = false;
		mRigidbody.isKinematic = false;
		damage = 0;
		// For 5 seconds after revival, Damage ignores hits because of this flag.
		isTuto = true;
		yield return new WaitForSeconds(5);
		isTuto = false;
	}

	/// <summary>
	/// Pushes back enemies around the revived character: every Enemy with a collider within 20
	/// units gets ReLifeExploosion, and the particle prefab named by reLiveParticle is loaded from
	/// Resources and placed one unit above the character.
	/// </summary>
	void BackToLIfeExplosion () {
		float blastRadius = 20;
		Vector3 pos = transform.position;
		// The overlap is gathered before the particle is created, so the new effect's colliders
		// are not part of the result.
		Collider[] cols = Physics.OverlapSphere(pos, blastRadius);
		GameObject explosion = (GameObject)Object.Instantiate(Resources.Load (reLiveParticle, typeof(GameObject)));
        explosion.transform.position = transform.position + Vector3.up*1;
		SmoothCam cam = Camera.main.GetComponent<SmoothCam>();
		if(cam)
			cam.EnemyDied();
		foreach (var col in cols){

			Enemy enemy = col.GetComponent<Enemy>();
			if(enemy != null) {
				enemy.ReLifeExploosion();
			}
		}
	}
	
	public void Immunity (float time) {
		StartCoroutine(_Immunity (time));
	}
	
	/// <summary>
	/// Timed shield. If the isTuto flag is already set, the call does nothing, so a second pickup
	/// during a shield or after revival has no effect. Otherwise it blocks damage, waits for damage
	/// flashes to finish, tints the renderers yellow and shows the Invencibility object for the
	/// given time, then blinks before restoring everything.
	/// </summary>
	IEnumerator _Immunity (float time) {
		if(!isTuto) {
			isTuto = true;
			
			PixelSound.FireEvent("poweruppick", transform.position,_id);
			PixelSound.FireEvent("shield_start", transform.position,_id);
			// Waiting for flashes keeps a red fade from overwriting the yellow tint.
			while(activeDamages > 0) {
				yield return null;
			}
			yield return null;
			
			foreach(Renderer m in mRenders) {
				m.material.SetColor("_Color", Color.yellow);
			}
			Invencibility.SetActive(true);
			yield return new WaitForSeconds(time);
			
			// Eight blink cycles with shrinking gaps: the first spends 8/15 seconds off and 8/15
			// on, the last 1/15 each, about 4.8 seconds in total plus one frame per cycle.
			float rep = 8;
			
			while(rep > 0) {
				int i = 0;
				foreach(Renderer m in mRenders) {
					if(m != null) {
						m.material.SetColor("_Color", currentColors[i]);
					}
					i ++;
				}
				Invencibility.SetActive(false);
				yield return new WaitForSeconds(rep/15f);
				
				foreach(Renderer m in mRenders) {
					m.material.SetColor("_Color", Color.yellow);
				}
				Invencibility.SetActive(true);
				
				yield return new WaitForSeconds(rep/15f);
				yield return null;
				
				rep --;
			}
		
			int j = 0;
			foreach(Renderer m in mRenders) {
				if(m != null) {
					m.material.SetColor("_Color", currentColors[j]);
				}
				j ++;
			}
			Invencibility.SetActive(false);
			PixelSound.FireEvent("shield_stop", transform.position,_id);
			isTuto = false;
		}
	}
	
	/// <summary>
	/// Sound hooks with no other effect, playing the pickup events at the character's position with
	/// its audio id.
	/// </summary>
	public void CoinSound(){
		PixelSound.FireEvent("coinpick", transform.position,_id);
	}
	
	public void WeaponXPSound(){
		PixelSound.FireEvent("weaponpick", transform.position,_id);
	}
}
