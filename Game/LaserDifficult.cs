/*
 * Each time the object is enabled, it turns on a larger set of the four laser objects according to
 * the sector's difficulty.
 */
using UnityEngine;

public class LaserDifficult : MonoBehaviour
{
	public GameObject laser01;

	public GameObject laser02;

	public GameObject laser03;

	public GameObject laser04;

	private void OnEnable()
	{
		// For example, 1 turns on laser01 only, 2 adds laser03, 3 adds laser04, and 4 or more
		// turns on all four. A value below 1 matches no branch and leaves the lasers as they were.
		int difficult = Sector.instance.GetDifficult();
		if (difficult == 1)
		{
			laser01.SetActive(true);
			laser02.SetActive(false);
			laser03.SetActive(false);
			laser04.SetActive(false);
		}
		if (difficult == 2)
		{
			laser01.SetActive(true);
			laser02.SetActive(false);
			laser03.SetActive(true);
			laser04.SetActive(false);
		}
		if (difficult == 3)
		{
			laser01.SetActive(true);
			laser02.SetActive(false);
			laser03.SetActive(true);
			laser04.SetActive(true);
		}
		if (difficult >= 4)
		{
			laser01.SetActive(true);
			laser02.SetActive(true);
			laser03.SetActive(true);
			laser04.SetActive(true);
		}
	}

	private void Update()
	{
	}
}
