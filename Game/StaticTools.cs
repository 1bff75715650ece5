/*
 * Delays the activation of enemy objects through one scene instance, set in Awake, which runs the
 * coroutines for static callers. Each call adds to a shared delay, so enemies queued in a row
 * appear one after another until ResetAcumulatedTime is called.
 */
using UnityEngine;
using System.Collections;

public class StaticTools : MonoBehaviour
{

	public static StaticTools instance;

	public float acumulatedTime = 0;

	void Awake()
	{
		instance = this;
		instance.acumulatedTime = 0;
	}

	public static void WaitAndActiveEnemy(GameObject enemy, float time, bool circlePpos)
	{
		// The time is added before the coroutine starts, so the wait already includes this call's
		// own time. For example, two calls of 1 second starting from zero wait 2 and 3 seconds.
		instance.acumulatedTime += time;
		instance.StartCoroutine(instance._WaitAndActiveEnemy(enemy,time, circlePpos));
	}

	public static void ResetAcumulatedTime()
	{
		instance.acumulatedTime = 0;
	}

	public IEnumerator _WaitAndActiveEnemy(GameObject enemy, float time, bool circlePpos)
	{
		yield return new WaitForSeconds(time +  acumulatedTime);

		// Coloca al enemigo en una posicion releatañ
		if (!circlePpos)
		{
			// Si no se indica que siempre sea circular, puede liberarce a los enemigos mid intencionalmente
			Collider[] hits = Physics.OverlapSphere(enemy.transform.position, 5, 1024, QueryTriggerInteraction.Ignore);

			if (hits != null && hits.Length > 0)
			{
				circlePpos = true;
			}
		}

		if (circlePpos)
		{
			// CirclePos picks a point 15 units from the player at a random angle. If that point
			// goes past 19 on x or z, x and z are set to 0 and y is kept.
			enemy.transform.position = CirclePos();
		}

		enemy.SetActive(true);
	}

	Vector3 CirclePos()
	{
		Vector3 pos = CharControlller.instance.transform.position + Quaternion.Euler(0, Random.Range(1,365), 0) *Vector3.forward * 15;

		if (Mathf.Abs(pos.x)  > 19 || Mathf.Abs(pos.z) > 19)
		{
			pos.x = 0;
			pos.z = 0;
		}

		return pos;
	}
}
