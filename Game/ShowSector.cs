using UnityEngine;

public class ShowSector : MonoBehaviour {

	void OnEnable(){
		// Taken off first so a re-enable adds no second handler; it stays on while hidden, so the
		// label is up to date when shown again.
		Sector.instance.NewCrowd -= OnNewCrowd;
		Sector.instance.NewCrowd += OnNewCrowd;
	}
	
	void OnDisable(){
	}

	void OnDestroy(){
		Sector.instance.NewCrowd -= OnNewCrowd;
	}
	
	/// <summary>
	/// Wave numbers 0 to 6 map to display names; any other number falls back to "A".
	/// </summary>
	void OnNewCrowd ( int numCrowd ){
	
		string mKind = "A";
		
		
		if ( numCrowd == 0 ) {
			mKind = "EASY";
		}
		if ( numCrowd == 1 ) {
			mKind = "A";
		}
		if ( numCrowd == 2 ) {
			mKind = "B";
		}
		if ( numCrowd == 3 ) {
			mKind = "C";
		}
		if ( numCrowd == 4 ) {
			mKind = "MiniBoss";
		}
		if ( numCrowd == 5 ) {
			mKind = "CrowdP";
		}
		if ( numCrowd == 6 ) {
			mKind = "Boss";
		}
		
		// Fills whichever of TextMesh or UILabel is present, so one component works with either
		// kind of label; a blank line is placed before the difficulty.
		if ( GetComponent<TextMesh>() ){
			GetComponent<TextMesh>().text =  "Crowd " + mKind ;
		}
		
		if ( GetComponent<UILabel>() ){
			GetComponent<UILabel>().text =  "Crowd " + mKind ;
		}
		
		if ( GetComponent<TextMesh>() ){
			GetComponent<TextMesh>().text +=  "\n"   ;
		}
		
		if ( GetComponent<UILabel>() ){
			GetComponent<UILabel>().text +=  "\n"  ;
		}
		
		if ( GetComponent<TextMesh>() ){
			GetComponent<TextMesh>().text +=  "\n"  ;
		}
		
		if ( GetComponent<UILabel>() ){
			GetComponent<UILabel>().text +=  "\n"  ;
		}
		
		
		if ( GetComponent<TextMesh>() ){
			GetComponent<TextMesh>().text +=  "difficulty: " + Sector.instance.GetDifficult()  ;
		}
		
		if ( GetComponent<UILabel>() ){
			GetComponent<UILabel>().text +=  "difficulty: " + Sector.instance.GetDifficult()  ;
		}
		

		
		
	}

	
	// Update is called once per frame
	void Update () {
	
	}
}
