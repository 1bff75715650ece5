/*
 * Builds a grid of _filas by _columnas empty path-point objects under this transform, spaced
 * _distance apart, each with a tall box collider on layer 30. Layer 30 is set to ignore collisions
 * with every other layer, so these points take part in no physics contacts. Both the grid
 * positions and the created objects are kept in public arrays indexed the same way.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ShowPathGrid : MonoBehaviour {

	public static ShowPathGrid instance{get;private set;}
	public bool draw;

	private int filas;
	private int columnas;
	private float distance;
	
	public int _filas;
	public int _columnas;
	public float _distance;
	
	public Vector3[] gridPoints;
	public GameObject[] gridObjects;


	void Awake(){
		instance = this;
	}

	// Use this for initialization
	void Start () {
		UpdateGrid();

		// Runs i from 0 through 31 inclusive, which covers every layer index, so layer 30 ignores
		// all of them. The 30/1 call repeats on every pass with the same effect.
		for( int i=0; i<= 31 ; i++){
			
			Physics.IgnoreLayerCollision( i , 30 , true );
			Physics.IgnoreLayerCollision( 30 , 1 , true );
		}
	}
	
	void UpdateGrid(){
	
		filas = _filas;
		columnas = _columnas;
		distance = _distance;
		
		//remove old points
		foreach(Transform child in transform) {
			// Destroy is deferred, so the old children still exist until the end of the frame even
			// though the new ones are created now.
			Destroy(child.gameObject);
		}
		
		// create new points
		gridPoints = new Vector3[_filas * _columnas];
		gridObjects = new GameObject[_filas * _columnas];
		for(int f= 0; f < _filas ; f++){
			for(int c=0; c < _columnas ; c++){
			
				// The index is column-major. With _filas = 4, the point at f = 1, c = 2 lands at
				// index 9 and is placed at (1·d, 0, 2·d) from this transform.
				gridPoints[ c * _filas + f ] = new Vector3( f*_distance ,0 , c*_distance ) + transform.position;
				
				gridObjects[ c * _filas + f ]= new GameObject("pathPoint" + f +","+ c);
				gridObjects[ c * _filas + f ].transform.position = gridPoints[ c * _filas + f ];
				gridObjects[ c * _filas + f ].transform.parent = transform;
				gridObjects[ c * _filas + f ].layer = 30;
				
				BoxCollider boxCollider = gridObjects[ c * _filas + f ].AddComponent<BoxCollider>();
				// Each point gets a 1 by 10 by 1 box, tall along the vertical axis, and sits on
				// layer 30 like the other points.
				boxCollider.size = new Vector3(1.0f , 10 , 1.0f);
			}
		}
		
		
	}
}
