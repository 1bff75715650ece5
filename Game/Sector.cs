using UnityEngine;
using System.Collections;

/// <summary>
/// Runs a match as repeating sectors of seven crowds, one from each pool in the order easy, A, B,
/// C, mini boss, P, boss.
/// </summary>
public class Sector : MonoBehaviour {

	public GraphicEnviro enviro;

	public bool DEBUG_NoCrowds;

	public int difficult; // Numero de mosntruos creados
	public int debug_difficult; // si se asigna un valor funciona como el valor inicial de la dificultad

	// Cada sector contine diferentes crowds
	public Crowd[] crowdsEASY;
	public Crowd[] crowdsA;
	public Crowd[] crowdsB;
	public Crowd[] crowdsC;
	public Crowd[] miniBosses; // se indica cual es el miniboss de este sector y aparecen aleatorios
	public Crowd[] crowdsP;
	public Crowd[] bosses; // se indica cual es el boss de este sector y aparecen aleatorios

	// Crowds escogidos para el sector actual
	public Crowd[] mCurrentSector;

	// Referencia al crowds actual del sector
	public int currentCrowd;

	public int avoidCrowdindex = -1;

	#region Instancia
	public static Sector instance{get;private set;}

	public static int seedNumber = 1;

	private void Awake()
	{
		instance = this;

		currentEnemies = new System.Collections.Generic.List<Enemy>();

		// Se escoje entorno para la partida
		if (enviro == GraphicEnviro.Random)
		{
			if (Random.value >= 0.5f)
			{
				enviro = GraphicEnviro.Force01;
			}
			else
			{
				enviro = GraphicEnviro.Force02;
			}
		}
	}
	#endregion

	#region Eventos
	public event System.Action<int> NewCrowd;
	public event System.Action<int> NewSector;
	#endregion

	private void Start()
	{
		int i = 0;

		difficult = 0;
		if (debug_difficult > 0)
		{
			difficult = debug_difficult;
		}

		currentCrowd = 0;
		
		// Se recolecta los crowds al iniciar el sector
		crowdsEASY = new Crowd[transform.FindChild("CrowdsEASY").childCount];
		i = 0;
		foreach (Transform item in transform.FindChild("CrowdsEASY"))
		{
			crowdsEASY[i++] = item.GetComponent<Crowd>();
		}
		
		crowdsA = new Crowd[transform.FindChild("CrowdsA").childCount];
		i = 0;
		foreach (Transform item in transform.FindChild("CrowdsA"))
		{
			crowdsA[i++] = item.GetComponent<Crowd>();
		}
		
		crowdsB = new Crowd[transform.FindChild("CrowdsB").childCount];
		i = 0;
		foreach (Transform item in transform.FindChild("CrowdsB"))
		{
			crowdsB[i++] = item.GetComponent<Crowd>();
		}

		crowdsC = new Crowd[transform.FindChild("CrowdsC").childCount];
		i = 0;
		foreach (Transform item in transform.FindChild("CrowdsC"))
		{
			crowdsC[i++] = item.GetComponent<Crowd>();
		}

		miniBosses = new Crowd[transform.FindChild("MiniBosses").childCount];
		i = 0;
		foreach (Transform item in transform.FindChild("MiniBosses"))
		{
			miniBosses[i++] = item.GetComponent<Crowd>();
		}
		
		crowdsP = new Crowd[transform.FindChild("CrowdsP").childCount];
		i = 0;
		foreach (Transform item in transform.FindChild("CrowdsP"))
		{
			crowdsP[i++] = item.GetComponent<Crowd>();
		}
		
		bosses = new Crowd[transform.FindChild("Bosses").childCount];
		i = 0;
		foreach (Transform item in transform.FindChild("Bosses"))
		{
			bosses[i++] = item.GetComponent<Crowd>();
		}
	}

	#region Mezcla aleatoria y referencia al sector actual
	int[] crowdIndex;

	public void StartGame()
	{
		// A Services object with can_play of zero blocks the start; with no Services object the
		// game always starts.
		if(GameObject.FindGameObjectWithTag("Services") && GameGlobal.Instance.global.can_play ==0)
		{
			return;
		}
		
		GameManager.instance.InGame();

		if (DEBUG_NoCrowds)
		{
			return;	
		}

		// One cursor per pool, counting down from the last index of each freshly shuffled array.
		crowdIndex = new int[7];

		ShuffleCrowd();

		InitSector();
	}

	private void ShuffleCrowd()
	{
		// Se reordenan en una lista random
		ShuffleArray<Crowd>(crowdsEASY);
		// An empty pool leaves its cursor at -1, so _InitSector would index out of range.
		crowdIndex[0] = crowdsEASY.Length-1;

		ShuffleArray<Crowd>(crowdsA);
		crowdIndex[1] = crowdsA.Length-1;

		ShuffleArray<Crowd>(crowdsB);
		crowdIndex[2] = crowdsB.Length-1;

		ShuffleArray<Crowd>(crowdsC);
		crowdIndex[3] = crowdsC.Length-1;

		ShuffleArray<Crowd>(miniBosses);
		crowdIndex[4] = miniBosses.Length-1;

		ShuffleArray<Crowd>(crowdsP);
		crowdIndex[5] = crowdsP.Length-1;

		ShuffleArray<Crowd>(bosses);
		crowdIndex[6] = bosses.Length-1;
	}
	#endregion

	/// <summary>
	/// En el inicio de cada sector, se escojen los crowds al azar
	/// </summary>
	public void InitSector()
	{
		StartCoroutine(_InitSector());
	}

	/// <summary>
	/// Each call raises difficulty by one, so the first sector plays at 1, or at debug_difficult
	/// plus 1 if that was set.
	/// </summary>
	IEnumerator _InitSector()
	{
		// Sube la dificultad
		difficult++;

		if (difficult > 1)
		{
			// Se informa que se aumenta el sector
			if (NewSector != null)
			{
				NewSector(difficult);
			}
		}

		currentCrowd = 0;

		if (avoidCrowdindex == 0)
		{
			// se salta el primer crowd easy para el tutorial
			currentCrowd = 1;
		}

		mCurrentSector = new Crowd[7];
		mCurrentSector[0] = crowdsEASY[crowdIndex[0]];
		mCurrentSector[1] = crowdsA[crowdIndex[1]];
		mCurrentSector[2] = crowdsB[crowdIndex[2]];
		mCurrentSector[3] = crowdsC[crowdIndex[3]];
		mCurrentSector[4] = miniBosses[crowdIndex[4]];
		mCurrentSector[5] = crowdsP[crowdIndex[5]];
		mCurrentSector[6] = bosses[crowdIndex[6]];

		// Cada crowd, reduce el numero de la lista
		crowdIndex[0]--;
		crowdIndex[1]--;
		crowdIndex[2]--;
		crowdIndex[3]--;
		crowdIndex[4]--;
		crowdIndex[5]--;
		crowdIndex[6]--;

		// si terminan las listas, se vuelven a revolver
		if (crowdIndex[0] < 0 ||
			crowdIndex[1] < 0 ||
			crowdIndex[2] < 0 ||
			crowdIndex[3] < 0 ||
			crowdIndex[4] < 0 ||
			crowdIndex[5] < 0 ||
			crowdIndex[6] < 0)
		{
			ShuffleCrowd();
		}

		// Subscribe before Init so a crowd that finishes at once still advances the sector.
		mCurrentSector[currentCrowd].OnCrowdFinished += CrowdFinished;

		if (difficult > 1)
		{
			// Later sectors wait longer to leave room for whatever reacts to NewSector.
			yield return new WaitForSeconds(4f);
		}
		else
		{
			yield return new WaitForSeconds(1f);
		}
		
		mCurrentSector[currentCrowd].Init();
		
		if (NewCrowd != null)
		{
			NewCrowd(currentCrowd);
		}
	}

	/// <summary>
	/// Cuando un crowd llega a su fin, se da un evento "OnCrowdFinished" que a su ves sirve para saber que ya pasó todo lo que habia que pasar en el crowd
	/// </summary>
	private void CrowdFinished()
	{
		// Unsubscribe first, so a crowd picked again in a later sector does not call this handler
		// twice.
		mCurrentSector[currentCrowd].OnCrowdFinished -= CrowdFinished;

		currentCrowd++;

		if (avoidCrowdindex == currentCrowd)
		{
			currentCrowd ++;
		}
		// Slot 2 (the B crowd) is always skipped, so B crowds never play.
		if(currentCrowd == 2)
		{
			currentCrowd ++;
		}
		// Past slot 6 (the boss) a new, harder sector begins.
		if (currentCrowd < 7 )
		{
			// Se informa que se aumenta el crowd
			if (NewCrowd != null)
			{
				NewCrowd(currentCrowd);
			}

			mCurrentSector[currentCrowd].OnCrowdFinished += CrowdFinished;
			mCurrentSector[currentCrowd].Init();
		}
		else
		{
			InitSector();
		}
	}

	#region Misc
	/// <summary>
	/// Shuffle the items on an array. El primero.
	/// </summary>
	public static void ShuffleArray<T>(T[] arr)
	{
		seedNumber++;

		// Reseeding from the clock replaces the global Unity random state every time this is
		// called; the count keeps calls within one clock tick apart.
		Random.seed = (int)System.DateTime.Now.Ticks + seedNumber;

		// Fisher-Yates: swaps each position with a random one at or below it.
		for (int i = arr.Length - 1; i > 0; i--)
		{
			int random = Random.Range(0, i + 1);
			// Random.Range with ints already excludes i + 1, so the clamp never changes the value.
			random = Mathf.Clamp(random, 0, i);

			T temp    = arr[i];
			arr[i]     = arr[random];
			arr[random] = temp;
		} 
	}

	/// <summary>
	/// Representa los enemigos creados, segun los enemigos creados, se tienes difrerentes IA, comportamientos, tamaños de enemigos, etc
	/// </summary>
	public int GetDifficult()
	{
		// Keeps difficulty in 1..100 even before the first sector raises it above 0.
		return Mathf.Clamp(difficult, 1, 100);
	}

	public static System.Collections.Generic.List<Enemy> currentEnemies;

	/// <summary>
	/// Enemies added here are removed from currentEnemies and reported to GameManager when they
	/// die.
	/// </summary>
	public void CreatedManualEnemy(Enemy mEnemy)
	{
		currentEnemies.Add(mEnemy);

		mEnemy.OnEnemyDied += ManualDied;
		mEnemy.OnEnemyDied += GameManager.instance.EnemyIsDead;
	}

	private void ManualDied(Enemy mEnemy)
	{
		currentEnemies.Remove(mEnemy);
	}
	#endregion
}
