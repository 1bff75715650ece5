/*
 * Shows or hides the four side walls of a cell depending on which neighbouring cells are present.
 * _OnEnabled first turns all four sides on. It then waits a frame and a physics step and casts
 * 3-unit rays along +x, -x, +z and -z, on layer 29 only and ignoring triggers. A hit whose
 * DynamicCube has randomKind 1, or 3 and above, hides the side facing it. OnEnable runs this check
 * each time the object is enabled, and RecalculateNeighbors runs it for this cell and also makes
 * each qualifying neighbour rerun its own.
 */
using UnityEngine;
using System.Collections;

public class HuecoWall : MonoBehaviour {
	
	
	/// <summary>
	/// right faces +x, left faces -x, up faces +z and down faces -z, matching the ray directions in
	/// _OnEnabled.
	/// </summary>
	public GameObject right;
	public GameObject left;
	public GameObject up;
	public GameObject down;

	public void OnEnable () {

		StartCoroutine (_OnEnabled (0));


	}

	/// <summary>
	/// The neighbour rays are cast at once, while this cell's own check waits inside its coroutine.
	/// Every collider hit on layer 29 must carry a DynamicCube, and a qualifying one must have a
	/// HuecoWall among its children.
	/// </summary>
	public void RecalculateNeighbors(){
		StartCoroutine(_OnEnabled (0));

		RaycastHit hit;
		if(Physics.Raycast(this.transform.position, Vector3.right, out hit, 3, 1<<29, QueryTriggerInteraction.Ignore)){
			if(hit.collider.GetComponent<DynamicCube>().randomKind == 1 || hit.collider.GetComponent<DynamicCube>().randomKind >= 3){
				hit.collider.gameObject.GetComponentInChildren<HuecoWall>().OnEnable();
			}
		}
		
		if(Physics.Raycast(this.transform.position, Vector3.right * -1, out hit, 3, 1<<29, QueryTriggerInteraction.Ignore)){
			if(hit.collider.GetComponent<DynamicCube>().randomKind == 1 || hit.collider.GetComponent<DynamicCube>().randomKind >= 3){
				hit.collider.gameObject.GetComponentInChildren<HuecoWall>().OnEnable();
			}
		}
		
		if(Physics.Raycast(this.transform.position, Vector3.forward, out hit, 3, 1<<29, QueryTriggerInteraction.Ignore)){
			if(hit.collider.GetComponent<DynamicCube>().randomKind == 1 || hit.collider.GetComponent<DynamicCube>().randomKind >= 3){
				hit.collider.gameObject.GetComponentInChildren<HuecoWall>().OnEnable();
			}
		}
		
		if(Physics.Raycast(this.transform.position, Vector3.forward * -1, out hit, 3, 1<<29, QueryTriggerInteraction.Ignore)){
			if(hit.collider.GetComponent<DynamicCube>().randomKind == 1 || hit.collider.GetComponent<DynamicCube>().randomKind >= 3){
				hit.collider.gameObject.GetComponentInChildren<HuecoWall>().OnEnable();
			}
		}

	
	}
	
	/// <summary>
	/// Resetting all sides to active first lets a side reappear once the neighbour that hid it is
	/// gone.
	/// </summary>
	private IEnumerator _OnEnabled (float mTime) {


		
		yield return new WaitForSeconds(mTime);
		
		right.SetActive(true);
		left.SetActive(true);
		up.SetActive(true);
		down.SetActive(true);
		
		// Waiting a frame and then a fixed step means the rays are cast against the physics state
		// after the next physics update.
		yield return null;

		yield return new WaitForFixedUpdate();
		{
			RaycastHit outHit;
			
			// Example: a neighbour 2 units away along +x with randomKind 4 hides right, while one
			// with randomKind 2 leaves it showing.
			if(Physics.Raycast(this.transform.position, Vector3.right, out outHit, 3, 1<<29, QueryTriggerInteraction.Ignore)){
				if(outHit.collider.GetComponent<DynamicCube>().randomKind == 1 || outHit.collider.GetComponent<DynamicCube>().randomKind >= 3){
					right.SetActive(false);
				}
			}
			
			if(Physics.Raycast(this.transform.position, Vector3.right * -1, out outHit, 3, 1<<29, QueryTriggerInteraction.Ignore)){
				if(outHit.collider.GetComponent<DynamicCube>().randomKind == 1 || outHit.collider.GetComponent<DynamicCube>().randomKind >= 3){
					left.SetActive(false);
				}
			}
			
			if(Physics.Raycast(this.transform.position, Vector3.forward, out outHit, 3, 1<<29, QueryTriggerInteraction.Ignore)){
				if(outHit.collider.GetComponent<DynamicCube>().randomKind == 1 || outHit.collider.GetComponent<DynamicCube>().randomKind >= 3){
					up.SetActive(false);
				}
			}
			
			if(Physics.Raycast(this.transform.position, Vector3.forward * -1, out outHit, 3, 1<<29, QueryTriggerInteraction.Ignore)){
				if(outHit.collider.GetComponent<DynamicCube>().randomKind == 1 || outHit.collider.GetComponent<DynamicCube>().randomKind >= 3){
					down.SetActive(false);
				}
			}
			
		}
	
	}
	
	// Update is called once per frame
	void Update () {
		

	}
}
