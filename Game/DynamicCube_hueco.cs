/*
 * Variant of the block that stays at height 0 and changes what it shows instead of moving: a
 * floor, a hole, a tower or an enemy, taken from four children of an environment object. Start
 * builds or finds those children and widens the box collider. Appear picks a kind from the
 * pattern, waits until nothing is inside, then makes the collider solid and smaller and shows the
 * chosen child. Dissapear restores the floor and the trigger.
 */
using UnityEngine;
using System.Collections;

public class DynamicCube_hueco : DynamicCube {

	public GameObject suelo;
	public GameObject torre;
	public GameObject hueco;
	public GameObject enemy;
	int _id = -1; // Para ordenar
	// Use this for initialization
	void Start () {
		// The prefab path depends on the sector's environment; any value other than Force02 or
		// Fake loads Enviro01.
		string villageName = "DynamicScene/Enviro01";
		if( Sector.instance.enviro == GraphicEnviro.Force01 ){
			villageName = "DynamicScene/Enviro01";
		}
		
		if( Sector.instance.enviro == GraphicEnviro.Force02 ){
			villageName = "DynamicScene/Enviro02";
		}
		
		if( Sector.instance.enviro != GraphicEnviro.Fake ){
			GameObject go = (GameObject) Instantiate( Resources.Load(villageName, typeof(GameObject)) );
			go.transform.parent = this.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
			// Child order is fixed: 0 floor, 1 hole, 2 tower, 3 enemy.
			suelo = go.transform.GetChild(0).gameObject;
			hueco = go.transform.GetChild(1).gameObject;
			torre = go.transform.GetChild(2).gameObject;
			enemy = go.transform.GetChild(3).gameObject;
		}else{
			// The Fake environment uses the object already placed as this block's first child,
			// with the same child order.
			suelo = transform.GetChild(0).GetChild(0).gameObject;
			hueco = transform.GetChild(0).GetChild(1).gameObject;
			torre = transform.GetChild(0).GetChild(2).gameObject;
			enemy = transform.GetChild(0).GetChild(3).gameObject;
		}
		suelo.SetActive(true);
		torre.SetActive(false);
		hueco.SetActive(false);
		enemy.SetActive(false);
		originalColliderSize = GetComponent<BoxCollider>().size;
		// The trigger footprint is 6 by 6 on x and z while waiting or hidden and 5 by 5 once
		// solid; only the y size is kept from the prefab.
		GetComponent<BoxCollider>().size = new Vector3(6f, originalColliderSize.y , 6f);
	}
	
	private Vector3 originalColliderSize;
	/// <summary>
	/// Starts the coroutine without activating the object, unlike the base version.
	/// </summary>
	public override void Appear( PatternKind mKind ){
		StartCoroutine (_Appear (mKind));
	}
	
	protected override IEnumerator _Appear( PatternKind mKind ){

		randomKind = 1; // El hueco
		if( mKind == PatternKind.Random ){ // Random
			// Integer Range excludes the upper bound, so this yields 0 to 5. With 2 mapped to 1
			// below, a random block is a tower one time in six and otherwise a hole, never an
			// enemy.
			randomKind = Random.RandomRange(0,6); // Sacamos un random de 0 a 5
			// no deja el 6
			randomKind = Mathf.Clamp(randomKind,0,5); 
			// salvaguarda en el raro
			if( randomKind == 2 ){
				randomKind = 1;
			}
		}else{
			// Pattern kinds other than Torre, Hueco and Enemy keep the default 1.
			if( mKind == PatternKind.Torre ){ // torre
				randomKind = 0;
			}
			
			if( mKind == PatternKind.Hueco ){ // hueco
				randomKind = 1;
			}
			
			if( mKind == PatternKind.Enemy ){ // enemy
				randomKind = 2;
			}
		}
		
		
		if( randomKind == 2 ){ // Desbloqueo total y enemy
			// Enemy blocks stay triggers for their whole appearance, so they never become solid.
			alwaysTrigger = true;
		}else{
			alwaysTrigger = false;
		}
		
		this.gameObject.layer = 28; // eso es para que no detecte colision hasta que baje
		yield return new WaitForSeconds (0.1f);
		bool recalucalte = false;
		// Records whether anything was inside when the wait began; this decides below whether the
		// hole's neighbors are refreshed.
		if( numInsiders > 0 ){
			recalucalte = true;
		}
		while( numInsiders > 0){
			yield return new WaitForSeconds (0.1f);
		}

		// este trozo es para que no se cliente si hay gente dentro
		if( alwaysTrigger == false ){
			GetComponent<BoxCollider>().size = new Vector3(5f, originalColliderSize.y , 5f);
			GetComponent<Collider>().isTrigger = false;
		}
		// aki para acabar
		this.gameObject.layer = 29;
		// The height is set outright, because this variant never eases.
		transform.localPosition = new Vector3(transform.localPosition.x,0, transform.localPosition.z);
		if( suelo.active ){
			suelo.SetActive(false);
		}
		torre.SetActive(false);
		hueco.SetActive(false);
		enemy.SetActive(false);
		
		// Values 3 to 5 from the random roll fall to the last branch and show the hole.
		if( randomKind == 0 ){
			torre.SetActive(true);
		}else if( randomKind == 1 ){
			hueco.SetActive(true);
		}else if( randomKind == 2 ){
			enemy.SetActive(true);
		}else{
			hueco.SetActive(true);
		}
		
		
		if( recalucalte ){
			// The neighbor refresh applies only to the hole cases, 1 and 3 to 5.
			if( randomKind == 1 || randomKind >= 3 ){
				GetComponentInChildren<HuecoWall>().RecalculateNeighbors();
			}
		}
	}



	public override void Dissapear(  ){
		
		// ForceSound is called before the active check, so it runs even when no coroutine starts.
		foreach( SoundOnDisable sound in GetComponentsInChildren<SoundOnDisable>() ){
			sound.ForceSound();
		}
		
		if( gameObject.activeInHierarchy ){
			StartCoroutine( _Dissapear() );
		}
	}
	
	protected override IEnumerator _Dissapear(  ){
		// The changes below happen one frame after Dissapear is called.
		yield return null;
		
		GetComponent<BoxCollider>().size = new Vector3(6f, originalColliderSize.y , 6f);
		
		GetComponent<Collider>().isTrigger = true;
		this.gameObject.layer = 28; // eso es para que no detecte colision hasta que baje
		// The object stays active at height 0 showing only the floor, where the base class would
		// lower and deactivate it.
		transform.localPosition = new Vector3(transform.localPosition.x,0, transform.localPosition.z);
		
		torre.SetActive(false);
		hueco.SetActive(false);
		enemy.SetActive(false);
		if( suelo.active == false ){
			suelo.SetActive(true);
		}
		
		yield return null;
	}
}
