/*
 * On each enable, sets local z to a random value in the small negative range while keeping x and
 * y.
 */
using UnityEngine;

public class randomZ : MonoBehaviour {

    void OnEnable()
    {
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, Random.Range(-0.0074f, -0.025f)); ;
    }
    void Update () {
	
	}
}
