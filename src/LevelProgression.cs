/*
 * Reads per-level enemy and pickup counts from a downloaded XML file and spawns that many of each
 * kind at random, distinct spawn points. A single instance survives scene loads through the static
 * flag checked in Awake. OnEnable starts the download on scene index 1 unless PlayerPrefs marks it
 * done, and validateXml fills the count arrays, each indexed by the PlayerPrefs "Levels" value
 * minus one. OnReplay refreshes the spawn points by tag, then calls LevelDesigning and the coin
 * and shield spawners. Each spawner records occupied point indices in its list and names the
 * instance after the index, so the deletePos methods can free that point and spawn replacements up
 * to the level's target.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;



public class LevelProgression : MonoBehaviour {

	[Header("\tGame Play Settings")]
	public GameObject Enemy_SoldierStaticFiring;//enemies
	public GameObject Enemy_SoldierFollowing;
	public GameObject Enemy_SoldierDynamicFiring;
	public GameObject Enemy_TransportChopperDynamic;
	public GameObject Enemy_TransportChopperStatic;
	public GameObject Enemy_AttackChopperDynamic;
	public GameObject Enemy_Truck;
	/// <summary>
	/// Each array is the pool a spawner draws random indices from; OnReplay refills these from
	/// scene tags such as sp_SSF.
	/// </summary>
	public GameObject[] SpawnPoints_SoldierStaticFiring; //spawn location
	public GameObject[] SpawnPoints_SoldierDynamicFiring; //spawn location
	public GameObject[] SpawnPoints_SoldierFollowing; //spawn location
	public GameObject[] SpawnPoints_TransportChopperDynamic; //spawn location
	public GameObject[] SpawnPoints_TransportChopperStatic; //spawn location
	public GameObject[] SpawnPoints_AttackChopperDynamic; //spawn location
	public GameObject[] SpawnPoints_Truck; //spawn location

	[Header("\tGame Play Progression")]
	public int size;
	/// <summary>
	/// Set by LevelDesigning from the list sizes, so it counts only instances this component placed
	/// since the lists were last cleared.
	/// </summary>
	public int totalEnemies;
	/// <summary>
	/// Target count per level: element 0 belongs to level 1, and a level whose XML lacks the
	/// matching tag keeps 0 after a download.
	/// </summary>
	public int [] SoldierStaticFiring_count;
	public int [] SoldierDynamicFiring_count;
	public int [] SoldierFollowing_count;
	public int [] TransportChopperStatic_count, TransportChopperDynamic_count, AttackChopperDynamic_count;
	public int [] Truck_count;

	[Header("\tPickups Progression")]
	public GameObject Pickup_Coins; //pickups
	public GameObject Pickup_Shield; //pickups
	public GameObject Pickup_Health; //pickups
	public GameObject[] SpawnPoints_coins; //spawn location
	public GameObject[] SpawnPoints_health; //spawn location
	public GameObject[] SpawnPoints_shield; //spawn location
	public int [] coinCount;
	public int [] healthCount;
	public int [] shieldCount;


	/// <summary>
	/// Each list holds the spawn-point indices its kind currently occupies; the Contains checks
	/// keep entries unique, so Count is also the number of points in use.
	/// </summary>
	public List<int> SoldierFollowingList = new List<int>();
	public List<int> SoldierDynamicFiringList = new List<int>();
	public List<int> SoldierStaticFiringList = new List<int>();
	public List<int> TransportChopperStaticList = new List<int>();
	public List<int> TransportChopperDynamicList = new List<int>();
	public List<int> AttackChopperDynamicList = new List<int>();
	public List<int> TruckList = new List<int>();
	public List<int> CoinsList = new List<int>();
	public List<int> HealthList = new List<int>();
	public List<int> ShieldList = new List<int>();

	public int Loading;

	/// <summary>
	/// Count of tagged objects found in the scene by the last spawn call of each kind; the spawn
	/// loops subtract it from the level target.
	/// </summary>
	int sfCounter, sdfCounter,ssfCounter, tcsCounter, tcdCounter, acdCounter, truckCounter;
	/// <summary>
	/// Shared by CoinsSpawning and ShieldSpawning, each overwriting it with its own tag count.
	/// </summary>
	int counter;


	/// <summary>
	/// Seeds the flag as "No" on a first run so the comparison below has a value; the download
	/// starts only when the active scene's build index is 1 and no earlier download succeeded since
	/// the flag was last reset.
	/// </summary>
	void OnEnable()
	{
		if (!PlayerPrefs.HasKey ("xmlLoaded")) {
			PlayerPrefs.SetString ("xmlLoaded", "No");
		}

		if (Application.loadedLevel == 1) {
			if (PlayerPrefs.GetString ("xmlLoaded") == "Yes") {
				return;
			}

			// The request starts here and validateXml yields on it, so parsing happens frames
			// later; spawning before then reads the arrays as they stood.
			WWW www=new WWW("https://downloads.example/LevelProgression.xml");
			StartCoroutine(validateXml(www));
			Debug.Log ("xml Loading..\n Level : "+Application.loadedLevel);
		}
	}

	/// <summary>
	/// Static, so it outlives scene loads and tells any later copy of this component that a
	/// persistent instance already exists.
	/// </summary>
	static bool isProgression = false;

	/// <summary>
	/// The first instance is kept across scene loads; any instance created while the flag is true
	/// destroys its own GameObject.
	/// </summary>
	void Awake()
	{
		if (!isProgression) {
			DontDestroyOnLoad (gameObject);
			isProgression = true;
		} else {
			Destroy (gameObject);
		}
	}

	/// <summary>
	/// PlayerPrefs is kept between launches, so resetting here makes the next launch download the
	/// XML again instead of skipping it on a stale "Yes".
	/// </summary>
	void OnApplicationQuit()
	{
		PlayerPrefs.SetString ("xmlLoaded", "No");
	}

	/// <summary>
	/// Rebuilds the level: the lists are cleared first so their points count as free again, and
	/// spawn points are found again by tag, since points from an earlier scene are destroyed with
	/// it. Coins and shields are skipped when GameController.isTry is true.
	/// </summary>
	public void OnReplay()
	{

		SoldierFollowingList.Clear ();
		SoldierDynamicFiringList.Clear ();
		SoldierStaticFiringList.Clear ();
		TransportChopperStaticList.Clear ();
		TransportChopperDynamicList.Clear ();
		AttackChopperDynamicList.Clear ();
		TruckList.Clear ();
		CoinsList.Clear ();
		ShieldList.Clear ();

		SpawnPoints_SoldierStaticFiring = GameObject.FindGameObjectsWithTag ("sp_SSF"); //spawn location
		SpawnPoints_SoldierFollowing = GameObject.FindGameObjectsWithTag("sp_SF"); //spawn location
		SpawnPoints_SoldierDynamicFiring = GameObject.FindGameObjectsWithTag("sp_SDF"); //spawn location
		SpawnPoints_TransportChopperDynamic = GameObject.FindGameObjectsWithTag("sp_TCD"); //spawn location
		SpawnPoints_TransportChopperStatic = GameObject.FindGameObjectsWithTag("sp_TCS"); //spawn location
		SpawnPoints_AttackChopperDynamic = GameObject.FindGameObjectsWithTag("sp_ACDF"); //spawn location
		SpawnPoints_Truck = GameObject.FindGameObjectsWithTag("sp_Truck"); //spawn location
		SpawnPoints_coins = GameObject.FindGameObjectsWithTag("sp_c"); //spawn location
		SpawnPoints_shield = GameObject.FindGameObjectsWithTag("sp_s"); //spawn location

		// Must follow the tag lookups, because every spawner indexes the arrays refreshed above.
		LevelDesigning ();

		if (!GameController.isTry)
		{
			CoinsSpawning ();
			ShieldSpawning ();
		}

	}


	/// <summary>
	/// Coroutine: yielding the WWW suspends until the download ends, then a success parses the XML
	/// into the count arrays while a failure only logs, leaving the arrays as they were.
	/// </summary>
	IEnumerator validateXml(WWW www)
	{
		// Wait for download to complete
		yield return www;

		if (www.error == null) {

			// Marked before parsing, so OnEnable will not start another download until the flag is
			// reset on quit.
			PlayerPrefs.SetString ("xmlLoaded", "Yes");

			XmlDocument doc = new XmlDocument();
			// A null resolver stops the parser from fetching external resources, such as DTDs,
			// that the file refers to.
			doc.XmlResolver = null;
			doc.LoadXml(www.text);

			// LastChild is taken as the root element, which follows any XML declaration; each of
			// its children is one level, in document order.
			XmlNode XMLlevel_designing =doc.LastChild;

			int numOfCNodes = XMLlevel_designing.ChildNodes.Count;
			size = numOfCNodes;

			// New arrays start at zero, so for a root with three level nodes every array spans
			// indices 0 to 2 and any tag missing from a level leaves 0 there.
			SoldierStaticFiring_count = new int [size];
			SoldierDynamicFiring_count = new int [size];
			SoldierFollowing_count = new int [size];
			TransportChopperStatic_count = new int [size];
			TransportChopperDynamic_count = new int [size];
			AttackChopperDynamic_count = new int [size];
			Truck_count = new int [size];
			coinCount = new int [size];
			shieldCount = new int [size];


			// Example: a first level node with children sf=3 and coins=5 sets
			// SoldierFollowing_count[0]=3 and coinCount[0]=5; unrecognised names are ignored and a
			// repeated name keeps its last value.
			for(int levelCount=0; levelCount<numOfCNodes; levelCount++)
			{
				XmlNode levelNode = XMLlevel_designing.ChildNodes.Item(levelCount);
				int numOfEnemies = levelNode.ChildNodes.Count;
				for(int nodeCount = 0; nodeCount < numOfEnemies; nodeCount++)
				{
					XmlNode enemyNode = levelNode.ChildNodes.Item(nodeCount);

					Debug.Log(enemyNode.Name);

					if (enemyNode.Name == "sf")
					{
						// int.Parse throws on text that is not a whole number, which ends the
						// coroutine with the remaining nodes unread.
						SoldierFollowing_count [levelCount] = int.Parse (enemyNode.InnerText);
					}
					if (enemyNode.Name == "ssf")
					{
						SoldierStaticFiring_count [levelCount] = int.Parse (enemyNode.InnerText);
					}
					if (enemyNode.Name == "sdf")
					{
						SoldierDynamicFiring_count [levelCount] = int.Parse (enemyNode.InnerText);
					}
					if (enemyNode.Name == "acd")
					{
						AttackChopperDynamic_count [levelCount] = int.Parse (enemyNode.InnerText);
					}
					if (enemyNode.Name == "tcd")
					{
						TransportChopperDynamic_count [levelCount] = int.Parse (enemyNode.InnerText);
					}
					if (enemyNode.Name == "tcs")
					{
						TransportChopperStatic_count [levelCount] = int.Parse (enemyNode.InnerText);
					}
					if (enemyNode.Name == "truck")
					{
						Truck_count [levelCount] = int.Parse (enemyNode.InnerText);
					}

					if (enemyNode.Name == "coins")
					{
						coinCount [levelCount] = int.Parse (enemyNode.InnerText);
					}
					if (enemyNode.Name == "shield")
					{
						shieldCount [levelCount] = int.Parse (enemyNode.InnerText);
					}
				}
			}
		}else{
			Debug.Log ("Loading Failed.\n Level : "+Application.loadedLevel);
		}

	}

	/// <summary>
	/// Spawns each enemy kind in a fixed order, then totals the lists; the Levels preference must
	/// lie between 1 and size, or the count lookups throw.
	/// </summary>
	public void LevelDesigning()
	{
		spawnEnemy_SF ();
		spawnEnemy_SDF ();
		spawnEnemy_SSF ();

		spawnChopper_TCS();
		spawnChopper_TCD ();
		spawnChopper_ACD ();
		spawnTruck ();

		// Example: 3 followers plus 2 trucks gives 5; tagged enemies already in the scene are
		// subtracted by the spawners and so are not in this total.
		totalEnemies = SoldierFollowingList.Count + SoldierDynamicFiringList.Count + SoldierStaticFiringList.Count +
			TransportChopperStaticList.Count + TransportChopperDynamicList.Count + AttackChopperDynamicList.Count + TruckList.Count;

	}

	/// <summary>
	/// Example: Levels 2, SoldierFollowing_count[1] = 4 and one SF-tagged object present gives 4 -
	/// 1 = 3 new followers at 3 different points; the bound stays fixed because sfCounter is read
	/// once.
	/// </summary>
	void spawnEnemy_SF()
	{
		GameObject[] go = GameObject.FindGameObjectsWithTag("SF");
		sfCounter = go.Length;

		for (int i = 0; i < SoldierFollowing_count [PlayerPrefs.GetInt ("Levels") - 1] - sfCounter; i++)
		{
			// Random.Range with ints excludes the upper bound, giving 0 to Length - 1, so a
			// positive target needs at least one spawn point.
			int enemy = Random.Range(0, SpawnPoints_SoldierFollowing.Length);

			// An occupied index retries this iteration by undoing the increment; once every spawn
			// point is occupied the loop stops, so a target above the spawn point count is cut to it.
			if(SoldierFollowingList.Contains(enemy))
			{
				if (SoldierFollowingList.Count >= SpawnPoints_SoldierFollowing.Length) break;
				i--;
			}
			else{
				GameObject tempGo = (GameObject)Instantiate(Enemy_SoldierFollowing, SpawnPoints_SoldierFollowing[enemy].transform.position, Quaternion.identity);
				// The name carries the spawn index so it can be read back from the instance, as
				// PickupsPowerUps does for pickups.
				tempGo.name = (enemy).ToString();

				SoldierFollowingList.Add(enemy);
			}
		}
	}

	/// <summary>
	/// Frees point sp, which must be in the list or IndexOf returns -1 and RemoveAt throws, then
	/// refills toward the level target. The bound re-reads Count, which grows with each spawn:
	/// target 5 with 4 left after the removal spawns 1 and stops.
	/// </summary>
	public void deletePosEnemySF(int sp)
	{
		SoldierFollowingList.RemoveAt (SoldierFollowingList.IndexOf(sp));

		for (int i = 0; i < SoldierFollowing_count [PlayerPrefs.GetInt ("Levels") - 1] - SoldierFollowingList.Count; i++)
		{
			int enemy = Random.Range(0, SpawnPoints_SoldierFollowing.Length);

			if(SoldierFollowingList.Contains(enemy))
			{
				if (SoldierFollowingList.Count >= SpawnPoints_SoldierFollowing.Length) break;
				i--;
			}
			else{
				GameObject tempGo = (GameObject)Instantiate(Enemy_SoldierFollowing, SpawnPoints_SoldierFollowing[enemy].transform.position, Quaternion.identity);
				tempGo.name = (enemy).ToString();

				SoldierFollowingList.Add(enemy);
			}
		}
	}

	/// <summary>
	/// Same scheme as spawnEnemy_SF with the SDF tag and its own points and list; occupied draws
	/// retry and a full list ends the loop.
	/// </summary>
	void spawnEnemy_SDF()
	{
		GameObject[] go = GameObject.FindGameObjectsWithTag("SDF");
		sdfCounter = go.Length;

		for (int i = 0; i < SoldierDynamicFiring_count[PlayerPrefs.GetInt("Levels")-1] - sdfCounter; i++)
		{
			int enemy = Random.Range(0, SpawnPoints_SoldierDynamicFiring.Length);

			if(SoldierDynamicFiringList.Contains(enemy))
			{
				if (SoldierDynamicFiringList.Count >= SpawnPoints_SoldierDynamicFiring.Length) break;
				i--;
			}
			else{
				GameObject tempGo = (GameObject)Instantiate(Enemy_SoldierDynamicFiring, SpawnPoints_SoldierDynamicFiring[enemy].transform.position, Quaternion.identity);
				tempGo.name = (enemy).ToString();

				SoldierDynamicFiringList.Add(enemy);
			}
		}
	}

	/// <summary>
	/// Frees sp in SoldierDynamicFiringList and spawns toward the target; sp is a candidate again
	/// because it is removed before the draws.
	/// </summary>
	public void deletePosEnemySDF(int sp)
	{
		SoldierDynamicFiringList.RemoveAt (SoldierDynamicFiringList.IndexOf(sp));

		for (int i = 0; i < SoldierDynamicFiring_count[PlayerPrefs.GetInt("Levels")-1] - SoldierDynamicFiringList.Count; i++)
		{
			int enemy = Random.Range(0, SpawnPoints_SoldierDynamicFiring.Length);

			if(SoldierDynamicFiringList.Contains(enemy))
			{
				if (SoldierDynamicFiringList.Count >= SpawnPoints_SoldierDynamicFiring.Length) break;
				i--;
			}
			else{
				GameObject tempGo = (GameObject)Instantiate(Enemy_SoldierDynamicFiring, SpawnPoints_SoldierDynamicFiring[enemy].transform.position, Quaternion.identity);
				tempGo.name = (enemy).ToString();

				SoldierDynamicFiringList.Add(enemy);
			}
		}
	}

	/// <summary>
	/// Targets SoldierStaticFiring_count for the current level minus the SSF-tagged objects already
	/// present, each at a distinct point.
	/// </summary>
	void spawnEnemy_SSF()
	{
		GameObject[] go = GameObject.FindGameObjectsWithTag("SSF");
		ssfCounter = go.Length;

		for (int i = 0; i < SoldierStaticFiring_count [PlayerPrefs.GetInt ("Levels") - 1] - ssfCounter; i++)
		{
			int enemy = Random.Range(0, SpawnPoints_SoldierStaticFiring.Length);

			if(SoldierStaticFiringList.Contains(enemy))
			{
				if (SoldierStaticFiringList.Count >= SpawnPoints_SoldierStaticFiring.Length) break;
				i--;
			}
			else{
				GameObject tempGo = (GameObject)Instantiate(Enemy_SoldierStaticFiring, SpawnPoints_SoldierStaticFiring[enemy].transform.position, Quaternion.identity);
				tempGo.name = (enemy).ToString();

				SoldierStaticFiringList.Add(enemy);
			}
		}
	}

	/// <summary>
	/// Same removal and refill as deletePosEnemySF for the static-firing list; an sp absent from
	/// the list throws before anything spawns.
	/// </summary>
	public void deletePosEnemySSF(int sp)
	{
		SoldierStaticFiringList.RemoveAt (SoldierStaticFiringList.IndexOf(sp));

		for (int i = 0; i < SoldierStaticFiring_count [PlayerPrefs.GetInt ("Levels") - 1] - SoldierStaticFiringList.Count; i++)
		{
			int enemy = Random.Range(0, SpawnPoints_SoldierStaticFiring.Length);

			if(SoldierStaticFiringList.Contains(enemy))
			{
				if (SoldierStaticFiringList.Count >= SpawnPoints_SoldierStaticFiring.Length) break;
				i--;
			}
			else{
				GameObject tempGo = (GameObject)Instantiate(Enemy_SoldierStaticFiring, SpawnPoints_SoldierStaticFiring[enemy].transform.position, Quaternion.identity);
				tempGo.name = (enemy).ToString();

				SoldierStaticFiringList.Add(enemy);
			}
		}
	}

	/// <summary>
	/// Places Enemy_TransportChopperStatic instances; the TCS tag count taken at the start fixes
	/// how many iterations the target needs.
	/// </summary>
	void spawnChopper_TCS()
	{
		GameObject[] go = GameObject.FindGameObjectsWithTag("TCS");
		tcsCounter = go.Length;

		for (int i = 0; i < TransportChopperStatic_count[PlayerPrefs.GetInt("Levels")-1] - tcsCounter; i++)
		{
			int enemy = Random.Range(0, SpawnPoints_TransportChopperStatic.Length);

			if(TransportChopperStaticList.Contains(enemy))
			{
				if (TransportChopperStaticList.Count >= SpawnPoints_TransportChopperStatic.Length) break;
				i--;
			}
			else{
				GameObject tempGo = (GameObject)Instantiate(Enemy_TransportChopperStatic, SpawnPoints_TransportChopperStatic[enemy].transform.position, Quaternion.identity);
				tempGo.name = (enemy).ToString();

				TransportChopperStaticList.Add(enemy);
			}
		}
	}

	/// <summary>
	/// Removes sp from TransportChopperStaticList, then fills free points while the list is below
	/// that level's TransportChopperStatic_count.
	/// </summary>
	public void deletePosEnemyTCS(int sp)
	{
		TransportChopperStaticList.RemoveAt (TransportChopperStaticList.IndexOf(sp));

		for (int i = 0; i < TransportChopperStatic_count[PlayerPrefs.GetInt("Levels")-1] - TransportChopperStaticList.Count; i++)
		{
			int enemy = Random.Range(0, SpawnPoints_TransportChopperStatic.Length);

			if(TransportChopperStaticList.Contains(enemy))
			{
				if (TransportChopperStaticList.Count >= SpawnPoints_TransportChopperStatic.Length) break;
				i--;
			}
			else{
				GameObject tempGo = (GameObject)Instantiate(Enemy_TransportChopperStatic, SpawnPoints_TransportChopperStatic[enemy].transform.position, Quaternion.identity);
				tempGo.name = (enemy).ToString();

				TransportChopperStaticList.Add(enemy);
			}
		}
	}

	/// <summary>
	/// Same scheme for TransportChopperDynamic, counting objects tagged TCD against its per-level
	/// target.
	/// </summary>
	void spawnChopper_TCD()
	{
		GameObject[] go = GameObject.FindGameObjectsWithTag("TCD");
		tcdCounter = go.Length;

		for (int i = 0; i < TransportChopperDynamic_count[PlayerPrefs.GetInt("Levels")-1] - tcdCounter; i++)
		{
			int enemy = Random.Range(0, SpawnPoints_TransportChopperDynamic.Length);

			if(TransportChopperDynamicList.Contains(enemy))
			{
				if (TransportChopperDynamicList.Count >= SpawnPoints_TransportChopperDynamic.Length) break;
				i--;
			}
			else{
				GameObject tempGo = (GameObject)Instantiate(Enemy_TransportChopperDynamic, SpawnPoints_TransportChopperDynamic[enemy].transform.position, Quaternion.identity);
				tempGo.name = (enemy).ToString();

				TransportChopperDynamicList.Add(enemy);
			}
		}
	}

	/// <summary>
	/// Frees sp among the dynamic transport choppers' points and refills; a list already at its
	/// spawn point count stops at the first occupied draw.
	/// </summary>
	public void deletePosEnemyTCD(int sp)
	{
		TransportChopperDynamicList.RemoveAt (TransportChopperDynamicList.IndexOf(sp));

		for (int i = 0; i < TransportChopperDynamic_count[PlayerPrefs.GetInt("Levels")-1] - TransportChopperDynamicList.Count; i++)
		{
			int enemy = Random.Range(0, SpawnPoints_TransportChopperDynamic.Length);

			if(TransportChopperDynamicList.Contains(enemy))
			{
				if (TransportChopperDynamicList.Count >= SpawnPoints_TransportChopperDynamic.Length) break;
				i--;
			}
			else{
				GameObject tempGo = (GameObject)Instantiate(Enemy_TransportChopperDynamic, SpawnPoints_TransportChopperDynamic[enemy].transform.position, Quaternion.identity);
				tempGo.name = (enemy).ToString();

				TransportChopperDynamicList.Add(enemy);
			}
		}
	}

	/// <summary>
	/// Counts objects tagged ACDF, not ACD, against AttackChopperDynamic_count before placing the
	/// rest.
	/// </summary>
	void spawnChopper_ACD()
	{
		GameObject[] go = GameObject.FindGameObjectsWithTag("ACDF");
		acdCounter = go.Length;

		for (int i = 0; i < AttackChopperDynamic_count[PlayerPrefs.GetInt("Levels")-1] - acdCounter; i++)
		{
			int enemy = Random.Range(0, SpawnPoints_AttackChopperDynamic.Length);

			if(AttackChopperDynamicList.Contains(enemy))
			{
				if (AttackChopperDynamicList.Count >= SpawnPoints_AttackChopperDynamic.Length) break;
				i--;
			}
			else{
				GameObject tempGo = (GameObject)Instantiate(Enemy_AttackChopperDynamic, SpawnPoints_AttackChopperDynamic[enemy].transform.position, Quaternion.identity);
				tempGo.name = (enemy).ToString();

				AttackChopperDynamicList.Add(enemy);
			}
		}
	}

	/// <summary>
	/// Removal and refill for AttackChopperDynamicList; sp must be an index the list still holds.
	/// </summary>
	public void deletePosEnemyACD(int sp)
	{
		AttackChopperDynamicList.RemoveAt (AttackChopperDynamicList.IndexOf(sp));

		for (int i = 0; i < AttackChopperDynamic_count[PlayerPrefs.GetInt("Levels")-1] - AttackChopperDynamicList.Count; i++)
		{
			int enemy = Random.Range(0, SpawnPoints_AttackChopperDynamic.Length);

			if(AttackChopperDynamicList.Contains(enemy))
			{
				if (AttackChopperDynamicList.Count >= SpawnPoints_AttackChopperDynamic.Length) break;
				i--;
			}
			else{
				GameObject tempGo = (GameObject)Instantiate(Enemy_AttackChopperDynamic, SpawnPoints_AttackChopperDynamic[enemy].transform.position, Quaternion.identity);
				tempGo.name = (enemy).ToString();

				AttackChopperDynamicList.Add(enemy);
			}
		}
	}

	/// <summary>
	/// FindGameObjectsWithTag matches the exact tag TRUCK, while the spawn points come from
	/// sp_Truck.
	/// </summary>
	void spawnTruck()
	{
		GameObject[] go = GameObject.FindGameObjectsWithTag("TRUCK");
		truckCounter = go.Length;

		for (int i = 0; i < Truck_count[PlayerPrefs.GetInt("Levels")-1] - truckCounter; i++)
		{
			int enemy = Random.Range(0, SpawnPoints_Truck.Length);

			if(TruckList.Contains(enemy))
			{
				if (TruckList.Count >= SpawnPoints_Truck.Length) break;
				i--;
			}
			else{
				GameObject tempGo = (GameObject)Instantiate(Enemy_Truck, SpawnPoints_Truck[enemy].transform.position, Quaternion.identity);
				tempGo.name = (enemy).ToString();

				TruckList.Add(enemy);
			}
		}
	}

	/// <summary>
	/// Frees a truck's point and spawns toward Truck_count for the current level, at most one per
	/// free point.
	/// </summary>
	public void deletePosEnemyTruck(int sp)
	{
		TruckList.RemoveAt (TruckList.IndexOf(sp));

		for (int i = 0; i < Truck_count[PlayerPrefs.GetInt("Levels")-1] - TruckList.Count; i++)
		{
			int enemy = Random.Range(0, SpawnPoints_Truck.Length);

			if(TruckList.Contains(enemy))
			{
				if (TruckList.Count >= SpawnPoints_Truck.Length) break;
				i--;
			}
			else{
				GameObject tempGo = (GameObject)Instantiate(Enemy_Truck, SpawnPoints_Truck[enemy].transform.position, Quaternion.identity);
				tempGo.name = (enemy).ToString();

				TruckList.Add(enemy);
			}
		}
	}

	/// <summary>
	/// Only frees the coin point; no replacement is spawned. A shield box frees its point in
	/// ShieldList instead; other pickups calling this must carry an index in CoinsList or it throws.
	/// </summary>
	public void deletePosPickUps(int sp)
	{
		CoinsList.RemoveAt (CoinsList.IndexOf(sp));
	}

	/// <summary>
	/// Public so it can run apart from LevelDesigning; coins-tagged objects already present reduce
	/// how many are added.
	/// </summary>
	public void CoinsSpawning()
	{
		GameObject[] go = GameObject.FindGameObjectsWithTag("coins");
		counter = go.Length;

		// Same retry rule as enemies: a coinCount above the coin spawn points is cut to them.
		for (int i = 0; i < coinCount[PlayerPrefs.GetInt("Levels")-1] - counter; i++)
		{
			int enemy = Random.Range(0, SpawnPoints_coins.Length);

			if(CoinsList.Contains(enemy))
			{
				if (CoinsList.Count >= SpawnPoints_coins.Length) break;
				i--;
			}
			else{
				GameObject tempGo = (GameObject)Instantiate(Pickup_Coins, SpawnPoints_coins[enemy].transform.position, Quaternion.identity);
				tempGo.name = (enemy).ToString();

				CoinsList.Add(enemy);
			}
		}
	}

	/// <summary>
	/// Mirrors CoinsSpawning with the shield tag and ShieldList; PickupsPowerUps frees a collected
	/// shield's point by removing it from ShieldList directly.
	/// </summary>
	public void ShieldSpawning()
	{
		GameObject[] go = GameObject.FindGameObjectsWithTag("shield");
		counter = go.Length;

		for (int i = 0; i < shieldCount[PlayerPrefs.GetInt("Levels")-1] - counter; i++)
		{
			int enemy = Random.Range(0, SpawnPoints_shield.Length);

			if(ShieldList.Contains(enemy))
			{
				if (ShieldList.Count >= SpawnPoints_shield.Length) break;
				i--;
			}
			else{
				GameObject tempGo = (GameObject)Instantiate(Pickup_Shield, SpawnPoints_shield[enemy].transform.position, Quaternion.identity);
				tempGo.name = (enemy).ToString();

				ShieldList.Add(enemy);
			}
		}
	}
}
