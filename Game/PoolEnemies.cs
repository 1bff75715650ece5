/*
 * Recycles enemies, power-ups, coins and XP pickups instead of loading them from Resources every
 * time. Awake publishes the instance and runs the progress FakeInit. Start creates the lists, so
 * pooling calls must come after Start. Enemies count as free when their live flag is off; the
 * other pickups count as free while inactive in the hierarchy. Destroy is the shared return path
 * for all of them.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoolEnemies : MonoBehaviour {



	/// <summary>
	/// One list per known enemy prefab name; PoolEnemy maps names to lists, and any other name is
	/// instantiated without pooling.
	/// </summary>
	private List<Enemy> Enemi_MosquitoA_list;
	private List<Enemy> Enemi_MosquitoB_list;
	private List<Enemy> Enemi_MosquitoC_list;
	private List<Enemy> Enemi_MosquitoD_list;
	private List<Enemy> Enemi_MosquitoF_list;
	private List<Enemy> Enemi_shoot_list;
	private List<Enemy> Enemi_shoot_granada_list;
	private List<Enemy> Enemy_misil_list;
	private List<Enemy> Enemy_misil_quick_list;
	private List<Enemy> Enemy_zombie_list;
	private List<Enemy> Enemy_zombieA_list;
	private List<Enemy> Enemy_zombieAA_list;
	private List<Enemy> Enemy_zombieAAA_list;

	/// <summary>
	/// Plain GameObjects; a member is free to hand out while it is inactive in the hierarchy.
	/// </summary>
	private List<GameObject> powerUps_list;
	private List<GameObject> coin_list;
	private List<GameObject> xp_list;


	/// <summary>
	/// Set in Awake, so the pool awakened last is the one every caller reaches.
	/// </summary>
	public static PoolEnemies instance {
		get;
		private set;
	}
	
	void Awake(){
		instance = this;
		GameGlobal.Instance.gameProgress.FakeInit();
	}
	
	// Use this for initialization
	void Start () {
		Debug.Log("Start Pool Enemies");

		Enemi_MosquitoA_list = new List<Enemy>();
		Enemi_MosquitoB_list = new List<Enemy>();
		Enemi_MosquitoC_list = new List<Enemy>();
		Enemi_MosquitoD_list = new List<Enemy>();
		Enemi_MosquitoF_list = new List<Enemy>();
		Enemi_shoot_list = new List<Enemy>();
		Enemi_shoot_granada_list = new List<Enemy>();
		Enemy_misil_list = new List<Enemy>();
		Enemy_misil_quick_list = new List<Enemy>();
		Enemy_zombie_list = new List<Enemy>();
		Enemy_zombieA_list = new List<Enemy>();
		Enemy_zombieAA_list = new List<Enemy>();
		Enemy_zombieAAA_list= new List<Enemy>();

		powerUps_list = new List<GameObject>();
		coin_list = new List<GameObject>();
		xp_list = new List<GameObject>();
	}

	void OnLevelWasLoaded(int level){
	}

	/// <summary>
	/// Returns the first inactive pooled power-up after activating it. If none is free, it loads
	/// "PowerUp01", keeps the new instance in the list and returns it active. PoolXP and PoolCoin
	/// follow the same pattern with their own prefabs.
	/// </summary>
	public GameObject PoolPowerUp (){
		foreach (GameObject mGameObject in powerUps_list) {
			if(!mGameObject.activeInHierarchy){	
				mGameObject.SetActive(true);
				return mGameObject;
			}
		}

		GameObject instance = Instantiate(Resources.Load("PowerUp01", typeof(GameObject))) as GameObject;
		powerUps_list.Add(instance);
		instance.SetActive(true);
		return instance;
	}

	public GameObject PoolXP (){
		foreach (GameObject mGameObject in xp_list) {
			if(!mGameObject.activeInHierarchy){	
				mGameObject.SetActive(true);
				return mGameObject;
			}
		}
		
		GameObject instance = Instantiate(Resources.Load("WeaponXP", typeof(GameObject))) as GameObject;
		xp_list.Add(instance);
		instance.SetActive(true);
		return instance;
	}
	public GameObject PoolCoin (){
		foreach (GameObject mGameObject in coin_list) {
			if(!mGameObject.activeInHierarchy){	
				mGameObject.SetActive(true);
				return mGameObject;
			}
		}
		
		GameObject instance = Instantiate(Resources.Load("Coin", typeof(GameObject))) as GameObject;
		coin_list.Add(instance);
		instance.SetActive(true);
		return instance;
	}

	/// <summary>
	/// Unlike the pickup methods, this returns the object still inactive but with live already
	/// true, leaving the caller to position and activate it.
	/// </summary>
	public GameObject PoolEnemy (string prefabName){
		List<Enemy> mList = null;
		if(prefabName.Equals("Enemi_MosquitoA")){
			mList = Enemi_MosquitoA_list;
		}
		else if(prefabName.Equals("Enemi_MosquitoB")){
			mList = Enemi_MosquitoB_list;
		}
		else if(prefabName.Equals("Enemi_MosquitoC")){
			mList = Enemi_MosquitoC_list;
		}
		else if(prefabName.Equals("Enemi_MosquitoD")){
			mList = Enemi_MosquitoD_list;
		}
		else if(prefabName.Equals("Enemi_MosquitoF")){
			mList = Enemi_MosquitoF_list;
		}
		else if(prefabName.Equals("Enemi_shoot")){
			mList = Enemi_shoot_list;
		}
		else if(prefabName.Equals("Enemi_shoot_granada")){
			mList = Enemi_shoot_granada_list;
		}
		else if(prefabName.Equals("Enemy_misil")){
			mList = Enemy_misil_list;
		}
		else if(prefabName.Equals("Enemy_misil_quick")){
			mList = Enemy_misil_quick_list;
		}
		else if(prefabName.Equals("Enemy_zombie")){
			mList = Enemy_zombie_list;
		}
		else if(prefabName.Equals("Enemy_zombieA")){
			mList = Enemy_zombieA_list;
		}
		else if(prefabName.Equals("Enemy_zombieAA")){
			mList = Enemy_zombieAA_list;
		}
		else if(prefabName.Equals("Enemy_zombieAAA")){
			mList = Enemy_zombieAAA_list;
		}
		else{
			// Unknown names get a fresh, unparented instance that is never added to a list, so
			// later calls always create another.
			GameObject instance = Instantiate(Resources.Load(prefabName, typeof(GameObject))) as GameObject;
			instance.transform.parent = null;
			instance.SetActive(false);
			instance.GetComponent<Enemy>().live = true;
			return instance;
		}

		foreach (Enemy mEnemy in mList) {
			// The live flag, not active state, marks a free enemy: Destroy sets it false, and it
			// is set true here before the caller enables the object.
			if(!mEnemy.live){
				mEnemy.live = true;
				mEnemy.ClearSubscriptions();
				return mEnemy.gameObject;
			}
		}
		GameObject createdInstance = Instantiate(Resources.Load(prefabName, typeof(GameObject))) as GameObject;
		mList.Add(createdInstance.GetComponent<Enemy>());
		createdInstance.transform.parent = this.transform;
		createdInstance.SetActive(false);
		createdInstance.GetComponent<Enemy>().live = true;
		
		// New instances start at the pool's position clamped to -18..18 on x and z; e.g. a pool at
		// x=25 places them at x=18.
		Vector3 spawn = this.transform.position;
		spawn.x = Mathf.Clamp(spawn.x, -18, 18);
		spawn.z = Mathf.Clamp(spawn.z, -18,18);
		createdInstance.transform.position = spawn;
		return createdInstance;
	}

	/// <summary>
	/// Sets live to false when the object has an Enemy, then deactivates it and parents it under
	/// the pool, which makes it reusable by every pooling method.
	/// </summary>
	public void Destroy (GameObject mObject) {
		if(mObject.GetComponent<Enemy>()){
			mObject.GetComponent<Enemy>().live = false;
		}
		mObject.SetActive(false);
		mObject.transform.parent = this.transform;
	}
}
