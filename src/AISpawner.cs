/*
 * Spawns copies of AIToSpawn on a repeating timer near random children of the scene object named
 * SpawnPoints. Init runs at most once per Stop. Stop cancels the timer, resets the count and
 * destroys every PenguinAI in the scene.
 */
using UnityEngine;

public class AISpawner : MonoBehaviour
{
	private Transform[] SpawnPoints;
	
	public GameObject AIToSpawn;
	
	public int SpawnPointsNum = 12;
	
	public Vector3 SpawnOffset = Vector3.zero;
	
	public int MaxAI = 10;
	
	public int CurrentAINum;

	public float SpawnRate = 5;
	
	public float StartTime = 3;
	
	public bool isInitedAtStart = false;

	private bool isInit = false;
	
	void Start()
	{
		if(isInitedAtStart)
			Init();
	}
	
	public void Init()
	{
		if(isInit)
			return;
		
		Transform pointParent = GameObject.Find("SpawnPoints").transform;
		
		// The array length comes from SpawnPointsNum, not from the child count, so the two must
		// agree.
		SpawnPoints = new Transform[SpawnPointsNum];
		int counter = 0;
		foreach(Transform point in pointParent)
		{
			SpawnPoints[counter] = point;
			counter++;
		}

		// The first spawn comes after StartTime seconds, then one every SpawnRate seconds; with
		// the defaults that is 3 s, 8 s, 13 s.
		InvokeRepeating("SpawnAI", StartTime, SpawnRate);
	
		isInit = true;
	}
	
	public void Stop()
	{
		if(!isInit)
			return;
		
		StopAllCoroutines();
		CancelInvoke("SpawnAI");
		CurrentAINum = 0;
		
		// Manual clean of spawned AI (to guaranty ALL of them will be dead)
        PenguinAI[] zombies = FindObjectsOfType(typeof(PenguinAI)) as PenguinAI[];

        foreach ( var item in zombies )
			Destroy( item.gameObject );

		isInit = false;
	}
	
	protected void SpawnAI()
	{
		if( CurrentAINum < MaxAI )
			Instantiate( AIToSpawn, GetRandomSpawnPoint(), Quaternion.identity );
		
		CurrentAINum++;
	}
	
	protected Vector3 GetRandomSpawnPoint()
	{
		// Integer Random.Range excludes its maximum, so 12 points give an index from 0 to 11. The
		// position is then shifted by SpawnOffset and by up to ±3 on x and ±4 on z.
		int Point = Random.Range(0, SpawnPointsNum );
		
		Vector3 Result = SpawnPoints[Point].position;
		
		Vector3 ResultWithOffsets = Result + SpawnOffset;
		
		ResultWithOffsets.x += Random.Range( -3f, 3f );
		ResultWithOffsets.z += Random.Range( -4f, 4f );
		
		return ResultWithOffsets;
	}

	void OnDisable()
	{
        PenguinAI[] zombies = FindObjectsOfType(typeof(PenguinAI)) as PenguinAI[];

        foreach ( var item in zombies )
			Destroy( item.gameObject );
	}
}
