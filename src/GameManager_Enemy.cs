/*
 * Spawns enemy prefabs for tutorial, classic, challenge and invasion play. Coroutines pick a
 * random point in a circle around the origin and reject it when a one-unit wall-layer raycast in
 * any axis direction hits, or when it lies too near the player. Otherwise they instantiate a
 * prefab from _EnemyArray chosen by a weighted roll. Each mode pairs a burst coroutine, which
 * retries until a fixed count is placed, with a loop that keeps spawning while the player exists.
 * In classic play two control coroutines change _spawnAreaIndex and _spawnTime, which the spawn
 * loop rereads for each enemy.
 */
using System.Collections;
using System.Collections.Generic;
using Util;
using UnityEngine;

/// <summary>
/// All spawn coroutines are started on this MonoBehaviour, which is why the single
/// StopAllCoroutines call in StopEnemySpawn ends every mode's spawning at once.
/// </summary>
public class GameManager_Enemy : MonoBehaviour {

	// #############
	//   변수선언 
	// #############

	[HideInInspector] public	GameObject 				_EnemyStorage				= null;

	//public
	public 						GameObject[] 			_EnemyArray					= null;
	public						List<Enemy_Move>		_ActiveEnemyList			= new List<Enemy_Move>(); // 현재 활성화된 장애물  관리
	public						List<Enemy_Projectile>	_ActiveProjectileList		= new List<Enemy_Projectile>(); // 현재 활성화된 투사체 관리	
	public 						bool 					_isSlow 					= false;

	//private
	private						int						_spawnAreaIndex				= 0;
	/// <summary>
	/// Delay in seconds between classic spawns. Balancing sets its start value per level (2.2, 1.7
	/// or 1.4), ClassicSpawnTimeControl lowers it toward 0.2, and ClassicEnemySpawn waits on it
	/// after each enemy.
	/// </summary>
	private 					float					_spawnTime					= 0;
	/// <summary>
	/// Seven ascending elapsed-time thresholds in seconds; ClassicLevelControl advances
	/// _spawnAreaIndex each time GameManager's timer passes the threshold at the current index.
	/// </summary>
	private						float[]					_spawnAreaArray				= new float[7];
	/// <summary>
	/// Eight rows of nine per-enemy weights, one row for each value of _spawnAreaIndex from 0 to 7.
	/// Column i weights _EnemyArray[i], and every row Balancing fills sums to 100.
	/// </summary>
	private						float[][]				_balanceGroupArray			= new float[8][];
	
	
	
	// #############
	//  기본 이벤트 
	// #############
	void Awake()
	{
		// Two objects named "enemyContainer" are created and the second is parented under the
		// first; _EnemyStorage refers to the inner one.
		GameObject	OBJ_EnemyStorage	= new GameObject("enemyContainer");
		_EnemyStorage  					= new GameObject("enemyContainer");
		_EnemyStorage.transform.parent	= OBJ_EnemyStorage.transform;

		// Spawns index this array with values from 0 to 8, following the order LoadAll returns, so
		// the weight tables and mutation checks treat each index as a fixed enemy kind and the
		// folder must yield at least nine prefabs.
		_EnemyArray						= Resources.LoadAll<GameObject>("Prefabs/Enemies/Enemies"); 
	}

	// #############
	//   Event
	// #############
	public void StopEnemySpawn()
	{
		// Stops every coroutine started on this component, including the classic control loops and
		// any burst still placing enemies; enemies already instantiated stay in the scene.
		StopAllCoroutines();
	}
	// #############

	

	// #################
	//    Q.튜토리얼
	// #################
	public void TutorialStart(float genRate, int genCnt, bool b_isAroundPlayer, bool b_isIndicating)
	{
		// The burst and the continuous loop run side by side; the burst waits 1 second and the
		// loop 3 seconds before their first spawn.
		StartCoroutine(TutorialFirstSpawn(genCnt, b_isAroundPlayer, b_isIndicating));
		StartCoroutine(TutorialEnemySpawn(genRate, b_isIndicating));
	}
	IEnumerator TutorialEnemySpawn(float genRate, bool b_isIndicating)
	{
		// Cumulative thresholds out of 100: a roll below 40 gives index 0, below 75 index 1, below
		// 100 index 2, so the odds are 40, 35 and 25 percent. The trailing zeros are never above a
		// roll, which starts at 0.
		float[]				_balanceArray		= {40f, 75f, 100f, 0, 0, 0, 0, 0, 0};
		
		yield return StartCoroutine(Coroutine.WaitForSecondsInPlay(3));
		// A destroyed Unity object compares as false, so the loop ends once the player object is
		// gone.
		while(GameManager.Instance._Player)
		{
			//위치 계산
			Vector2			_Position			= UnityEngine.Random.insideUnitCircle * 22;
			Quaternion		_Rotation			= Quaternion.Euler(0, 0, UnityEngine.Random.Range(-180f, 180f));			
			// The four one-unit raycasts keep enemies off points with a wall within one unit
			// horizontally or vertically; any hit skips to the yield at the bottom, and a new
			// point is tried next frame.
			if(Physics2D.Raycast(_Position, Vector2.up, 1, Lib.Layer._wallLayer).collider == null)
			{
				if(Physics2D.Raycast(_Position, Vector2.down, 1, Lib.Layer._wallLayer).collider == null)
				{
					if(Physics2D.Raycast(_Position, Vector2.right, 1, Lib.Layer._wallLayer).collider == null)
					{
						if(Physics2D.Raycast(_Position, Vector2.left, 1, Lib.Layer._wallLayer).collider == null)
						{
							// Rejects points within 10 units of the player. Points are drawn
							// within radius 22 of the origin, so a player far from the origin
							// leaves less room and more attempts fail.
							if(Vector2.Distance(_Position, GameManager.Instance._Player.transform.position) > 10)
							{
								//퍼센트 계산
								float		_percentage	= UnityEngine.Random.Range(0f, 100f);
								int			_enemyIndex	= 0;

								// For example, a roll of 60.0 fails the first test (60 < 40) and
								// passes the second (60 < 75), giving index 1.
								if(_percentage < _balanceArray[0])
									_enemyIndex			= 0;
								else if(_percentage < _balanceArray[1])
									_enemyIndex			= 1;
								else if(_percentage < _balanceArray[2])
									_enemyIndex			= 2;
								else if(_percentage < _balanceArray[3])
									_enemyIndex			= 3;				
								else if(_percentage < _balanceArray[4])
									_enemyIndex			= 4;			
								else if(_percentage < _balanceArray[5])
									_enemyIndex			= 5;					
								else if(_percentage < _balanceArray[6])
									_enemyIndex			= 6;			
								else if(_percentage < _balanceArray[7])
									_enemyIndex			= 7;				
								else
									_enemyIndex			= 8;

								//인스턴스 생성
								GameObject	_Enemy		= Instantiate(_EnemyArray[_enemyIndex], _Position, _Rotation);
									
								// Looks up the panel by name on each spawn and attaches a tutorial
								// indicator to the new enemy's transform.
								if(b_isIndicating)
									GameNGUI.TutorialIndicator(GameObject.Find("game_Panel"), _Enemy.transform, false);
								
								// The wait follows only a successful spawn, so genRate sets the
								// gap between enemies, plus the one-frame yield after it; a failed
								// attempt costs just a frame.
								yield return StartCoroutine(Coroutine.WaitForSecondsInPlay(genRate));
							}
						}
					}
				}
			}
			yield return null;
		}
	}
	/// <summary>
	/// Places enemyCnt enemies unless the player disappears first. A failed attempt decrements i,
	/// so the for loop repeats that slot rather than counting it.
	/// </summary>
	IEnumerator TutorialFirstSpawn(int enemyCnt, bool b_isAroundPlayer, bool b_isIndicating)
	{
		float[]				_balanceArray		= {40f, 75f, 100f, 0, 0, 0, 0, 0, 0};
		
		yield return StartCoroutine(Coroutine.WaitForSecondsInPlay(1));
		for(int i=0; i<enemyCnt && GameManager.Instance._Player; i++)
		{
			//위치 계산
			Vector2			_Position;
			// With b_isAroundPlayer the point is drawn within 15 units of the player instead of 22
			// units of the origin, and the 7.5 check below leaves a ring 7.5 to 15 units out.
			if(b_isAroundPlayer)
				_Position						= (Vector2)GameManager.Instance._Player.transform.position + UnityEngine.Random.insideUnitCircle * 15;
			else
				_Position						= UnityEngine.Random.insideUnitCircle * 22;
			
			Quaternion		_Rotation			= Quaternion.Euler(0, 0, UnityEngine.Random.Range(-180f, 180f));
			if(Physics2D.Raycast(_Position, Vector2.up, 1, Lib.Layer._wallLayer).collider == null)
			{
				if(Physics2D.Raycast(_Position, Vector2.down, 1, Lib.Layer._wallLayer).collider == null)
				{
					if(Physics2D.Raycast(_Position, Vector2.right, 1, Lib.Layer._wallLayer).collider == null)
					{
						if(Physics2D.Raycast(_Position, Vector2.left, 1, Lib.Layer._wallLayer).collider == null)
						{
							if(Vector2.Distance(_Position, GameManager.Instance._Player.transform.position) > 7.5f) // 튜토리얼 
							{
								//퍼센트 계산
								float		_percentage	= UnityEngine.Random.Range(0f, 100f);
								int			_enemyIndex	= 0;

								if(_percentage < _balanceArray[0])
									_enemyIndex			= 0;
								else if(_percentage < _balanceArray[1])
									_enemyIndex			= 1;
								else if(_percentage < _balanceArray[2])
									_enemyIndex			= 2;
								else if(_percentage < _balanceArray[3])
									_enemyIndex			= 3;				
								else if(_percentage < _balanceArray[4])
									_enemyIndex			= 4;			
								else if(_percentage < _balanceArray[5])
									_enemyIndex			= 5;					
								else if(_percentage < _balanceArray[6])
									_enemyIndex			= 6;			
								else if(_percentage < _balanceArray[7])
									_enemyIndex			= 7;				
								else
									_enemyIndex			= 8;

								//인스턴스 생성
								GameObject	_Enemy		= Instantiate(_EnemyArray[_enemyIndex], _Position, _Rotation);
									
								if(b_isIndicating)
									GameNGUI.TutorialIndicator(GameObject.Find("game_Panel"), _Enemy.transform, false);

								// After each placed enemy the coroutine yields WaitPause and one
								// more frame, then continue skips the i-- so the enemy counts
								// toward enemyCnt.
								yield return Coroutine.WaitPause;
								yield return null;
								continue;
							}
						}
					}
				}
			}
			// Reached only when a check failed; undoing the increment keeps a rejected point from
			// counting toward the total.
			i--;
			yield return null;
		}
	}
	

	// #################
	//    Q.클래식
	// #################
	public void ClassicStart()
	{
		// When _firstPlay is set no opening burst is spawned, but Balancing and the three loops
		// below still start.
		if(!TitleManager._firstPlay) // 웰컴이 실행되고 있지 않으면 
		{
			switch(ClassicManager._level)
			{
				// Level 0 opens with 3 enemies, level 1 with 5 and any other level with 8.
				case 0: StartCoroutine(ClassicFirstSpawn(3)); break;
				case 1: StartCoroutine(ClassicFirstSpawn(5)); break;
				default: StartCoroutine(ClassicFirstSpawn(8)); break;
			}
		}
			
		// Balancing must run before the three coroutines below start, because they read
		// _spawnTime, _spawnAreaArray and _balanceGroupArray. ClassicFirstSpawn does not depend on
		// it, since it picks indices 0 to 2 directly.
		Balancing();
		StartCoroutine(ClassicLevelControl());
		StartCoroutine(ClassicSpawnTimeControl());
		StartCoroutine(ClassicEnemySpawn());
	}
	IEnumerator ClassicFirstSpawn(int enemyCnt)
	{
		yield return StartCoroutine(Coroutine.WaitForSecondsInPlay(1));
		for(int i=0; i<enemyCnt && GameManager.Instance._Player; i++)
		{
			//위치 계산
			Vector2			_Position			= UnityEngine.Random.insideUnitCircle * 22;
			Quaternion		_Rotation			= Quaternion.Euler(0, 0, UnityEngine.Random.Range(-180f, 180f));			
			if(Physics2D.Raycast(_Position, Vector2.up, 1, Lib.Layer._wallLayer).collider == null)
			{
				if(Physics2D.Raycast(_Position, Vector2.down, 1, Lib.Layer._wallLayer).collider == null)
				{
					if(Physics2D.Raycast(_Position, Vector2.right, 1, Lib.Layer._wallLayer).collider == null)
					{
						if(Physics2D.Raycast(_Position, Vector2.left, 1, Lib.Layer._wallLayer).collider == null)
						{
							if(Vector2.Distance(_Position, GameManager.Instance._Player.transform.position) > 10)
							{
								//인스턴스 생성
								Instantiate(_EnemyArray[Random.Range(0, 3)], _Position, _Rotation);

								// The int overload of Random.Range used above excludes its
								// maximum, so the opening burst draws only from the first three
								// prefabs; this one-second wait spaces those opening enemies
								// apart.
								yield return StartCoroutine(Coroutine.WaitForSecondsInPlay(1));
								yield return null;
								continue;
							}
						}
					}
				}
			}
			i--;
			yield return null;
		}
	}
	IEnumerator ClassicLevelControl()
	{
		// The loop ends once _spawnAreaIndex reaches 7, the last row of _balanceGroupArray; this
		// class only ever increases the index.
		while(_spawnAreaIndex < 7)
		{
			// Advances at most one step per iteration. With level 0 thresholds of 60, 120 and so
			// on, a timer of 130 moves the index from 0 to 1, and the next pass moves it to 2.
			if((float)GameManager.Instance._timer > _spawnAreaArray[_spawnAreaIndex])
				_spawnAreaIndex++;

			yield return Coroutine.WaitPause;
		}
	}
	IEnumerator ClassicSpawnTimeControl()
	{
		if(ClassicManager._level == 0)
		{
			// Level 0 holds the delay at 2.2 seconds until the timer passes 420, the same moment
			// its last area threshold is crossed.
			yield return new WaitUntil(() => (float)GameManager.Instance._timer > 420);
			while(_spawnTime > 0.9f)
			{
				// Each iteration subtracts a rate times Time.deltaTime. If each iteration lasts
				// one frame, this is 0.005 per second, so 2.2 falls to 0.9 in about 260 seconds;
				// the next loop then removes 0.7 more at 0.0025 per second over about 280 seconds.
				_spawnTime -= 0.005f * Time.deltaTime;
				yield return Coroutine.WaitPause;
			}
			while(_spawnTime > 0.2f)
			{
				_spawnTime -= 0.0025f * Time.deltaTime;
				yield return Coroutine.WaitPause;
			}
		}
		else if(ClassicManager._level == 1)
		{
			// Level 1 starts lowering from 1.7 after 480 seconds at the same rates, so reaching
			// 0.9 takes about 160 seconds.
			yield return new WaitUntil(() => (float)GameManager.Instance._timer > 480);
			while(_spawnTime > 0.9f)
			{
				_spawnTime -= 0.005f * Time.deltaTime;
				yield return Coroutine.WaitPause;
			}
			while(_spawnTime > 0.2f)
			{
				_spawnTime -= 0.0025f * Time.deltaTime;
				yield return Coroutine.WaitPause;
			}
		}
		else   // 극
		{
			// Other levels start after 400 seconds with slower rates: 1.4 down to 0.9 at 0.0015
			// per second takes about 333 seconds, then 0.9 down to 0.2 at 0.0005 per second about
			// 1400 seconds.
			yield return new WaitUntil(() => (float)GameManager.Instance._timer > 400);
			while(_spawnTime > 0.9f)
			{
				_spawnTime -= 0.0015f * Time.deltaTime;
				yield return Coroutine.WaitPause;
			}
			while(_spawnTime > 0.2f)
			{
				_spawnTime -= 0.0005f * Time.deltaTime;
				yield return Coroutine.WaitPause;
			}
		}
	}
	IEnumerator ClassicEnemySpawn()
	{
		// Refilled from the current _balanceGroupArray row before every spawn, so a change of
		// _spawnAreaIndex takes effect on the next enemy.
		float[]				_balanceArray		= new float[9];
		
		yield return StartCoroutine(Coroutine.WaitForSecondsInPlay(3));
		while(GameManager.Instance._Player)
		{
			//위치 계산
			Vector2			_Position			= UnityEngine.Random.insideUnitCircle * 22;
			Quaternion		_Rotation			= Quaternion.Euler(0, 0, UnityEngine.Random.Range(-180f, 180f));
			if(Physics2D.Raycast(_Position, Vector2.up, 1, Lib.Layer._wallLayer).collider == null)
			{
				if(Physics2D.Raycast(_Position, Vector2.down, 1, Lib.Layer._wallLayer).collider == null)
				{
					if(Physics2D.Raycast(_Position, Vector2.right, 1, Lib.Layer._wallLayer).collider == null)
					{
						if(Physics2D.Raycast(_Position, Vector2.left, 1, Lib.Layer._wallLayer).collider == null)
						{
							// Classic mode accepts points as close as 5 units to the player.
							if(Vector2.Distance(_Position, GameManager.Instance._Player.transform.position) > 5)
							{
								//밸런스 세팅	
								{
									// Turns the weights into running totals. For level 0 row 1,
									// {38, 35, 25, 1, 1, 0, ...} becomes 38, 73, 98, 99, 100, 0,
									// 0, 0, 0, so a roll of 98.5 selects index 3, which has 1
									// percent odds.
									_balanceArray[0]	= _balanceGroupArray[_spawnAreaIndex][0];
									for(int i=1; i<_balanceArray.Length; i++)
									{
										// A zero weight stores threshold 0 instead of carrying the
										// total forward, so that index can never be picked; in
										// Balancing's rows zeros appear only at the end, after the
										// total has reached 100.
										if(_balanceGroupArray[_spawnAreaIndex][i] != 0)
											_balanceArray[i]	= _balanceArray[i-1] + _balanceGroupArray[_spawnAreaIndex][i];
										else
											_balanceArray[i]	= 0;
									}
								}
								
								//퍼센트 계산
								float		_percentage	= UnityEngine.Random.Range(0f, 100f);
								int			_enemyIndex	= 0;

								if(_percentage < _balanceArray[0])
									_enemyIndex			= 0;
								else if(_percentage < _balanceArray[1])
									_enemyIndex			= 1;
								else if(_percentage < _balanceArray[2])
									_enemyIndex			= 2;
								else if(_percentage < _balanceArray[3])
									_enemyIndex			= 3;				
								else if(_percentage < _balanceArray[4])
									_enemyIndex			= 4;			
								else if(_percentage < _balanceArray[5])
									_enemyIndex			= 5;					
								else if(_percentage < _balanceArray[6])
									_enemyIndex			= 6;			
								else if(_percentage < _balanceArray[7])
									_enemyIndex			= 7;				
								else
									_enemyIndex			= 8;

								//인스턴스 생성
								GameObject	_Enemy		= Instantiate(_EnemyArray[_enemyIndex], _Position, _Rotation);
								
								//돌연변이 
								switch(ClassicManager._level)
								{
									// Only level 2 marks enemies as mutated. Each kind has its own
									// threshold on ClassicManager's instance timer, from 120
									// seconds for index 3 to 360 for index 7, while indices 0 to 2
									// need 280.
									case 2:
										if(_enemyIndex == 0 && ClassicManager.Instance._timer > 280)
										{
											_Enemy.GetComponent<Enemy_Move>()._isMut = true;
										}
										else if(_enemyIndex == 1 && ClassicManager.Instance._timer > 280)
										{
											_Enemy.GetComponent<Enemy_Move>()._isMut = true;
										}
										else if(_enemyIndex == 2 && ClassicManager.Instance._timer > 280)
										{
											_Enemy.GetComponent<Enemy_Move>()._isMut = true;
										}
										else if(_enemyIndex == 3 && ClassicManager.Instance._timer > 120)
										{
											_Enemy.GetComponent<Enemy_Move>()._isMut = true;
										}
										else if(_enemyIndex == 4 && ClassicManager.Instance._timer > 240)
										{
											_Enemy.GetComponent<Enemy_Move>()._isMut = true;
										}
										else if(_enemyIndex == 5 && ClassicManager.Instance._timer > 160)
										{
											_Enemy.GetComponent<Enemy_Move>()._isMut = true;
										}
										else if(_enemyIndex == 6 && ClassicManager.Instance._timer > 200)
										{
											_Enemy.GetComponent<Enemy_Move>()._isMut = true;
										}
										else if(_enemyIndex == 7 && ClassicManager.Instance._timer > 360)
										{
											_Enemy.GetComponent<Enemy_Move>()._isMut = true;
										}
										else if(_enemyIndex == 8 && ClassicManager.Instance._timer > 320)
										{
											_Enemy.GetComponent<Enemy_Move>()._isMut = true;
										}					
										break; // 2레벨 끝
								}
							
								//대기										
								yield return StartCoroutine(Coroutine.WaitForSecondsInPlay(_spawnTime));
							}
						}
					}
				}
			}
			// Every iteration yields a frame, both after a rejected point and after the wait that
			// follows a spawn, so the loop never retries within one frame.
			yield return null;
		}
	}


	// #################
	//   Q.챌린지 
	// #################
	public void ChallengeStartEnemySpawn(float genRate, int genCnt)
	{
		// Starts the opening burst and the continuous loop together; each one reads StageLevel
		// once, when it begins, to choose its weight table.
		StartCoroutine(ChallengeFirstSpawnSequence(genCnt));
		StartCoroutine(ChallengeEnemySpawn(genRate));
	}
	/// <summary>
	/// Starts a burst alone, without a continuous loop.
	/// </summary>
	public void ChallengeFirstSpawn(int genCnt)
	{
		StartCoroutine(ChallengeFirstSpawnSequence(genCnt));
	}
	public void ChallengeConditionSpawn(int enemyIndex, bool b_isMut, int enemyCnt)
	{
		StartCoroutine(ChallengeConditionSpawnSequence(enemyIndex, b_isMut, enemyCnt));
	}
	/// <summary>
	/// Places one enemy immediately and returns it. The while(true) loop keeps drawing points
	/// within radius 26 in this same call, so it returns only once a point passes.
	/// </summary>
	public GameObject EnemySpawn(int enemyIndex)
	{
		while(true)
		{
			//위치 계산
			Vector2			_Position			= UnityEngine.Random.insideUnitCircle * 26;
			Quaternion		_Rotation			= Quaternion.Euler(0, 0, UnityEngine.Random.Range(-180f, 180f));			
			if(Physics2D.Raycast(_Position, Vector2.up, 1, Lib.Layer._wallLayer).collider == null)
			{
				if(Physics2D.Raycast(_Position, Vector2.down, 1, Lib.Layer._wallLayer).collider == null)
				{
					if(Physics2D.Raycast(_Position, Vector2.right, 1, Lib.Layer._wallLayer).collider == null)
					{
						if(Physics2D.Raycast(_Position, Vector2.left, 1, Lib.Layer._wallLayer).collider == null)
						{
							// Without a player the distance test is skipped and any wall-free
							// point is accepted; with one, points within 7 units are rejected.
							if(GameManager.Instance._Player)
							{
								if(Vector2.Distance(_Position, GameManager.Instance._Player.transform.position) > 7)
								{
									//인스턴스 생성
									return Instantiate(_EnemyArray[enemyIndex], _Position, _Rotation);
								}
							}
							else
							{
								//인스턴스 생성
								return Instantiate(_EnemyArray[enemyIndex], _Position, _Rotation);
							}
						}
					}
				}
			}
		}
	}
	IEnumerator ChallengeEnemySpawn(float genRate)
	{
		// These tables are already cumulative, unlike classic mode's weights. At StageLevel 0,
		// indices 0 to 4 have odds of 38, 35, 25, 1 and 1 percent. Every branch of the chain below
		// replaces this initializer.
		float[]				_balanceArray		= {38f, 73f, 98f, 99f, 100f, 0, 0, 0, 0};
		
		if(ChallengeManager_Mission.StageLevel == 0)
			_balanceArray	= new float[9] {38f, 73f, 98f, 99f, 100f, 0, 0, 0, 0};
		else if(ChallengeManager_Mission.StageLevel < 3)
			_balanceArray	= new float[9] {35f, 65f, 94f, 97f, 100f, 0, 0, 0, 0};
		else if(ChallengeManager_Mission.StageLevel < 5)
			_balanceArray	= new float[9] {25f, 50f, 75f, 85f, 95f, 97.5f, 100f, 0, 0};
		else if(ChallengeManager_Mission.StageLevel < 8)
			_balanceArray	= new float[9] {23f, 46f, 69f, 79f, 88f, 93f, 97f, 98f, 100f};
		else if(ChallengeManager_Mission.StageLevel == 8)
			_balanceArray	= new float[9] {20f, 40f, 60f, 72f, 83f, 88f, 92f, 95f, 100f};
		else 
			_balanceArray	= new float[9] {14f, 28f, 42f, 54f, 66f, 74f, 78f, 86f, 100f};
		
		yield return StartCoroutine(Coroutine.WaitForSecondsInPlay(3));
		while(GameManager.Instance._Player)
		{
			//위치 계산
			Vector2			_Position			= UnityEngine.Random.insideUnitCircle * 26;
			Quaternion		_Rotation			= Quaternion.Euler(0, 0, UnityEngine.Random.Range(-180f, 180f));
			if(Physics2D.Raycast(_Position, Vector2.up, 1, Lib.Layer._wallLayer).collider == null)
			{
				if(Physics2D.Raycast(_Position, Vector2.down, 1, Lib.Layer._wallLayer).collider == null)
				{
					if(Physics2D.Raycast(_Position, Vector2.right, 1, Lib.Layer._wallLayer).collider == null)
					{
						if(Physics2D.Raycast(_Position, Vector2.left, 1, Lib.Layer._wallLayer).collider == null)
						{
							if(Vector2.Distance(_Position, GameManager.Instance._Player.transform.position) > 7)
							{
								//퍼센트 계산
								float		_percentage	= UnityEngine.Random.Range(0f, 100f);
								int			_enemyIndex	= 0;

								if(_percentage < _balanceArray[0])
									_enemyIndex			= 0;
								else if(_percentage < _balanceArray[1])
									_enemyIndex			= 1;
								else if(_percentage < _balanceArray[2])
									_enemyIndex			= 2;
								else if(_percentage < _balanceArray[3])
									_enemyIndex			= 3;				
								else if(_percentage < _balanceArray[4])
									_enemyIndex			= 4;			
								else if(_percentage < _balanceArray[5])
									_enemyIndex			= 5;					
								else if(_percentage < _balanceArray[6])
									_enemyIndex			= 6;			
								else if(_percentage < _balanceArray[7])
									_enemyIndex			= 7;				
								else
									_enemyIndex			= 8;

								//인스턴스 생성
								GameObject	_Enemy		= Instantiate(_EnemyArray[_enemyIndex], _Position, _Rotation);
							
								//돌연변이
								if(ChallengeManager_Mission.StageLevel > 2)
								{
									// The mutation chance grows by 0.2 per stage above 2:
									// StageLevel 3 gives 0.2 and StageLevel 4 gives 0.4, and from
									// StageLevel 7 the threshold reaches 1.0.
									if(UnityEngine.Random.value < 0.2 * (ChallengeManager_Mission.StageLevel - 2))
										_Enemy.GetComponent<Enemy_Move>()._isMut = true;
								}

								//대기										
								yield return StartCoroutine(Coroutine.WaitForSecondsInPlay(genRate));
							}
						}
					}
				}
			}
			yield return null;
		}
	}
	/// <summary>
	/// Uses the same StageLevel tables and mutation rule as ChallengeEnemySpawn, but places
	/// enemyCnt enemies with no genRate wait between them.
	/// </summary>
	IEnumerator ChallengeFirstSpawnSequence(int enemyCnt)
	{
		float[]				_balanceArray		= {38f, 73f, 98f, 99f, 100f, 0, 0, 0, 0};

		if(ChallengeManager_Mission.StageLevel == 0)
			_balanceArray	= new float[9] {38f, 73f, 98f, 99f, 100f, 0, 0, 0, 0};
		else if(ChallengeManager_Mission.StageLevel < 3)
			_balanceArray	= new float[9] {35f, 65f, 94f, 97f, 100f, 0, 0, 0, 0};
		else if(ChallengeManager_Mission.StageLevel < 5)
			_balanceArray	= new float[9] {25f, 50f, 75f, 85f, 95f, 97.5f, 100f, 0, 0};
		else if(ChallengeManager_Mission.StageLevel < 8)
			_balanceArray	= new float[9] {23f, 46f, 69f, 79f, 88f, 93f, 97f, 98f, 100f};
		else if(ChallengeManager_Mission.StageLevel == 8)
			_balanceArray	= new float[9] {20f, 40f, 60f, 72f, 83f, 88f, 92f, 95f, 100f};
		else 
			_balanceArray	= new float[9] {14f, 28f, 42f, 54f, 66f, 74f, 78f, 86f, 100f};
		
		yield return StartCoroutine(Coroutine.WaitForSecondsInPlay(1));
		for(int i=0; i<enemyCnt && GameManager.Instance._Player; i++)
		{
			//위치 계산
			Vector2			_Position			= UnityEngine.Random.insideUnitCircle * 26;
			Quaternion		_Rotation			= Quaternion.Euler(0, 0, UnityEngine.Random.Range(-180f, 180f));
			if(Physics2D.Raycast(_Position, Vector2.up, 1, Lib.Layer._wallLayer).collider == null)
			{
				if(Physics2D.Raycast(_Position, Vector2.down, 1, Lib.Layer._wallLayer).collider == null)
				{
					if(Physics2D.Raycast(_Position, Vector2.right, 1, Lib.Layer._wallLayer).collider == null)
					{
						if(Physics2D.Raycast(_Position, Vector2.left, 1, Lib.Layer._wallLayer).collider == null)
						{
							if(Vector2.Distance(_Position, GameManager.Instance._Player.transform.position) > 7)
							{
								//퍼센트 계산
								float		_percentage	= UnityEngine.Random.Range(0f, 100f);
								int			_enemyIndex	= 0;

								if(_percentage < _balanceArray[0])
									_enemyIndex			= 0;
								else if(_percentage < _balanceArray[1])
									_enemyIndex			= 1;
								else if(_percentage < _balanceArray[2])
									_enemyIndex			= 2;
								else if(_percentage < _balanceArray[3])
									_enemyIndex			= 3;				
								else if(_percentage < _balanceArray[4])
									_enemyIndex			= 4;			
								else if(_percentage < _balanceArray[5])
									_enemyIndex			= 5;					
								else if(_percentage < _balanceArray[6])
									_enemyIndex			= 6;			
								else if(_percentage < _balanceArray[7])
									_enemyIndex			= 7;				
								else
									_enemyIndex			= 8;

								//인스턴스 생성
								GameObject	_Enemy		= Instantiate(_EnemyArray[_enemyIndex], _Position, _Rotation);
							
								//돌연변이
								if(ChallengeManager_Mission.StageLevel > 2)
								{
									if(UnityEngine.Random.value < 0.2 * (ChallengeManager_Mission.StageLevel - 2))
										_Enemy.GetComponent<Enemy_Move>()._isMut = true;
								}

								yield return Coroutine.WaitPause;
								yield return null;
								continue;
							}
						}
					}
				}
			}
			i--;
			yield return null;
		}
	}		
	/// <summary>
	/// Spawns enemyCnt copies of _EnemyArray[enemyIndex] with the given mutation flag, retrying
	/// rejected points one frame at a time as the other bursts do.
	/// </summary>
	IEnumerator ChallengeConditionSpawnSequence(int enemyIndex, bool b_isMut, int enemyCnt)
	{
		yield return StartCoroutine(Coroutine.WaitForSecondsInPlay(1));
		for(int i=0; i<enemyCnt && GameManager.Instance._Player; i++)
		{
			//위치 계산
			Vector2			_Position			= UnityEngine.Random.insideUnitCircle * 26;
			Quaternion		_Rotation			= Quaternion.Euler(0, 0, UnityEngine.Random.Range(-180f, 180f));
			if(Physics2D.Raycast(_Position, Vector2.up, 1, Lib.Layer._wallLayer).collider == null)
			{
				if(Physics2D.Raycast(_Position, Vector2.down, 1, Lib.Layer._wallLayer).collider == null)
				{
					if(Physics2D.Raycast(_Position, Vector2.right, 1, Lib.Layer._wallLayer).collider == null)
					{
						if(Physics2D.Raycast(_Position, Vector2.left, 1, Lib.Layer._wallLayer).collider == null)
						{
							if(Vector2.Distance(_Position, GameManager.Instance._Player.transform.position) > 7)
							{
								//인스턴스 생성
								GameObject	_Enemy		= Instantiate(_EnemyArray[enemyIndex], _Position, _Rotation);
								// Assigns b_isMut in both cases, so passing false leaves the new
								// enemy unmutated whatever the prefab's field held.
								_Enemy.GetComponent<Enemy_Move>()._isMut = b_isMut;
								yield return Coroutine.WaitPause;
								yield return null;
								continue;
							}
						}
					}
				}
			}
			i--;
			yield return null;
		}
	}		
	public void ChallengeTorpedoSpawn(int torpedoCnt, Vector2[] spawnPos)
	{
		StartCoroutine(ChallengeTorpedoSpawnSequence(torpedoCnt, spawnPos));
	}		
	/// <summary>
	/// Loads the torpedo prefab once per call and instantiates one torpedo per frame at
	/// spawnPos[i]. spawnPos needs at least torpedoCnt entries, and these points get no wall or
	/// distance checks.
	/// </summary>
	IEnumerator ChallengeTorpedoSpawnSequence(int torpedoCnt, Vector2[] spawnPos)
	{
		GameObject			_Torpedo			= Resources.Load<GameObject>("Prefabs/Other/torpedo_Obstacle");
		for(int i=0; i<torpedoCnt; i++)
		{
			Instantiate(_Torpedo, (Vector3)spawnPos[i], Quaternion.identity);
			yield return null;
		}
	}		
	

	// #################
	//     Q.출동
	// #################
	public void InvasionEnemySpawn()
	{
		StartCoroutine(InvasionEnemySpawnSequence());
	}
	public void InvasionFirstSpawn(int genCnt)
	{
		StartCoroutine(InvasionFirstSpawnSequence(genCnt));
	}
	IEnumerator InvasionEnemySpawnSequence()
	{
		// Chooses a cumulative table from SectionNo once, when the loop starts: sections below 3
		// use seven kinds, and from section 3 on all nine appear.
		float[]				_balanceArray		= {27f, 54f, 81f, 90f, 98f, 99f, 100f, 0, 0};
		
		if(InvasionManager_Section.SectionNo < 3)
			_balanceArray	= new float[9] {27f, 54f, 81f, 90f, 98f, 99f, 100f, 0, 0};
		else if (InvasionManager_Section.SectionNo < 5)
			_balanceArray	= new float[9] {23f, 46f, 69f, 79f, 88f, 93f, 97f, 98f, 100f};
		else if(InvasionManager_Section.SectionNo < 7)
			_balanceArray	= new float[9] {20f, 40f, 60f, 72f, 83f, 88f, 91f, 95f, 100f};
		else
			_balanceArray	= new float[9] {14f, 28f, 42f, 54f, 66f, 74f, 78f, 86f, 100f};

		yield return Coroutine.WaitForSecondsInPlay(3);
		while(GameManager.Instance._Player)
		{
			//위치 계산
			Vector2			_Position			= UnityEngine.Random.insideUnitCircle * 26;
			Quaternion		_Rotation			= Quaternion.Euler(0, 0, UnityEngine.Random.Range(-180f, 180f));
			if(Physics2D.Raycast(_Position, Vector2.up, 1, Lib.Layer._wallLayer).collider == null)
			{
				if(Physics2D.Raycast(_Position, Vector2.down, 1, Lib.Layer._wallLayer).collider == null)
				{
					if(Physics2D.Raycast(_Position, Vector2.right, 1, Lib.Layer._wallLayer).collider == null)
					{
						if(Physics2D.Raycast(_Position, Vector2.left, 1, Lib.Layer._wallLayer).collider == null)
						{
							// Past this check, the mutation test draws an int from 0 to 99, so
							// _mutPer acts as a percentage: 25 passes values 0 to 24, a quarter of
							// enemies. The wait reads the section manager's _genRate at each
							// spawn, so a change takes effect on the next enemy.
							if(Vector2.Distance(_Position, GameManager.Instance._Player.transform.position) > 7)
							{
								//퍼센트 계산
								float		_percentage	= UnityEngine.Random.Range(0f, 100f);
								int			_enemyIndex	= 0;

								if(_percentage < _balanceArray[0])
									_enemyIndex			= 0;
								else if(_percentage < _balanceArray[1])
									_enemyIndex			= 1;
								else if(_percentage < _balanceArray[2])
									_enemyIndex			= 2;
								else if(_percentage < _balanceArray[3])
									_enemyIndex			= 3;				
								else if(_percentage < _balanceArray[4])
									_enemyIndex			= 4;			
								else if(_percentage < _balanceArray[5])
									_enemyIndex			= 5;					
								else if(_percentage < _balanceArray[6])
									_enemyIndex			= 6;			
								else if(_percentage < _balanceArray[7])
									_enemyIndex			= 7;				
								else
									_enemyIndex			= 8;

								//인스턴스 생성
								GameObject	_Enemy		= Instantiate(_EnemyArray[_enemyIndex], _Position, _Rotation);
							
								//돌연변이
								if(UnityEngine.Random.Range(0, 100) < InvasionManager.Instance._SectionManager._mutPer)
									_Enemy.GetComponent<Enemy_Move>()._isMut = true;

								//대기										
								yield return Coroutine.WaitForSecondsInPlay(InvasionManager.Instance._SectionManager._genRate);
							}
						}
					}
				}
			}
			yield return null;
		}
	}
	/// <summary>
	/// Opening burst for invasion, with the same section tables and mutation rule, placing
	/// _enemyCnt enemies and retrying rejected points one frame at a time.
	/// </summary>
	IEnumerator InvasionFirstSpawnSequence(int _enemyCnt)
	{
		float[]				_balanceArray		= {27f, 54f, 81f, 90f, 98f, 99f, 100f, 0, 0};
		if(InvasionManager_Section.SectionNo < 3)
			_balanceArray	= new float[9] {27f, 54f, 81f, 90f, 98f, 99f, 100f, 0, 0};
		else if (InvasionManager_Section.SectionNo < 5)
			_balanceArray	= new float[9] {23f, 46f, 69f, 79f, 88f, 93f, 97f, 98f, 100f};
		else if(InvasionManager_Section.SectionNo < 7)
			_balanceArray	= new float[9] {20f, 40f, 60f, 72f, 83f, 88f, 91f, 95f, 100f};
		else
			_balanceArray	= new float[9] {14f, 28f, 42f, 54f, 66f, 74f, 78f, 86f, 100f};

		yield return Coroutine.WaitForSecondsInPlay(1);
		for(int i=0; i<_enemyCnt && GameManager.Instance._Player; i++)
		{
			//위치 계산
			Vector2			_Position			= UnityEngine.Random.insideUnitCircle * 26;
			Quaternion		_Rotation			= Quaternion.Euler(0, 0, UnityEngine.Random.Range(-180f, 180f));
			if(Physics2D.Raycast(_Position, Vector2.up, 1, Lib.Layer._wallLayer).collider == null)
			{
				if(Physics2D.Raycast(_Position, Vector2.down, 1, Lib.Layer._wallLayer).collider == null)
				{
					if(Physics2D.Raycast(_Position, Vector2.right, 1, Lib.Layer._wallLayer).collider == null)
					{
						if(Physics2D.Raycast(_Position, Vector2.left, 1, Lib.Layer._wallLayer).collider == null)
						{
							if(Vector2.Distance(_Position, GameManager.Instance._Player.transform.position) > 7)
							{
								//퍼센트 계산
								float		_percentage	= UnityEngine.Random.Range(0f, 100f);
								int			_enemyIndex	= 0;

								if(_percentage < _balanceArray[0])
									_enemyIndex			= 0;
								else if(_percentage < _balanceArray[1])
									_enemyIndex			= 1;
								else if(_percentage < _balanceArray[2])
									_enemyIndex			= 2;
								else if(_percentage < _balanceArray[3])
									_enemyIndex			= 3;				
								else if(_percentage < _balanceArray[4])
									_enemyIndex			= 4;			
								else if(_percentage < _balanceArray[5])
									_enemyIndex			= 5;					
								else if(_percentage < _balanceArray[6])
									_enemyIndex			= 6;			
								else if(_percentage < _balanceArray[7])
									_enemyIndex			= 7;				
								else
									_enemyIndex			= 8;

								//인스턴스 생성
								GameObject	_Enemy		= Instantiate(_EnemyArray[_enemyIndex], _Position, _Rotation);
							
								//돌연변이
								if(UnityEngine.Random.Range(0, 100) < InvasionManager.Instance._SectionManager._mutPer)
									_Enemy.GetComponent<Enemy_Move>()._isMut = true;

								yield return Coroutine.WaitPause;
								yield return null;
								continue;
							}
						}
					}
				}
			}
			i--;
			yield return null;
		}
	}
	
	
	/// <summary>
	/// Fills the classic-mode state for the current level: the starting spawn delay, the seven time
	/// thresholds and the eight weight rows. Levels 0 and 1 use 60-second steps up to 420, while
	/// any higher level uses 40-second steps ending at 280.
	/// </summary>
	private void Balancing()
	{
		switch(ClassicManager._level)
		{
			// At level 0 the first row allows only the first three kinds, later kinds enter as
			// _spawnAreaIndex rises, and row 7 repeats row 6.
			case 0:		_spawnTime	= 2.2f;
		_spawnAreaArray[0]		= 60;
		_spawnAreaArray[1]		= 120;
		_spawnAreaArray[2]		= 180;
		_spawnAreaArray[3]		= 240;
		_spawnAreaArray[4]		= 300;
		_spawnAreaArray[5]		= 360;
		_spawnAreaArray[6]		= 420;

		//1
		_balanceGroupArray[0]	= new float[] {40f, 35f, 25f, 0, 0, 0, 0, 0, 0};
		//병, 저, 아, 큐, 폭, 바, 루, 마, 바
		//1000 : 875 : 625
		
		//2
		_balanceGroupArray[1]	= new float[] {38f, 35f, 25f, 1f, 1f, 0, 0, 0, 0};
		//병, 저, 아, 큐, 폭, 바, 루, 마, 바
		
		//3
		_balanceGroupArray[2]	= new float[] {36f, 35f, 25f, 2f, 2f, 0, 0, 0, 0};
		//병, 저, 아, 큐, 폭, 바, 루, 마, 바

		//4
		_balanceGroupArray[3]	= new float[] {33f, 32f, 25f, 3f, 3f, 2f, 2f, 0, 0};
		//병, 저, 아, 큐, 폭, 바, 루, 마, 바
		
		//5
		_balanceGroupArray[4]	= new float[] {25f, 25f, 25f, 8f, 8f, 5f, 4f, 0, 0};
		//병, 저, 아, 큐, 폭, 바, 루, 마, 바
		
		//6
		_balanceGroupArray[5]	= new float[] {23f, 23f, 23f, 10f, 9f, 5f, 4f, 1f, 2f};
		//병, 저, 아, 큐, 폭, 바, 루, 마, 바
		
		//7
		_balanceGroupArray[6]	= new float[] {20f, 20f, 20f, 12f, 11f, 5f, 4f, 3f, 5f};
		//병, 저, 아, 큐, 폭, 바, 루, 마, 바

		//폴백!
		_balanceGroupArray[7]	= new float[] {20f, 20f, 20f, 12f, 11f, 5f, 4f, 3f, 5f};
		// Row 7 is in use once the timer passes 420 seconds at this level.
		break;
			
			// Level 1 starts with a shorter delay, brings kinds 3 and 4 in from row 1, and its row
			// 7 raises the later kinds, for example index 8 to 14 percent.
			case 1:		_spawnTime	= 1.7f;
		_spawnAreaArray[0]		= 60;
		_spawnAreaArray[1]		= 120;
		_spawnAreaArray[2]		= 180;
		_spawnAreaArray[3]		= 240;
		_spawnAreaArray[4]		= 300;
		_spawnAreaArray[5]		= 360;
		_spawnAreaArray[6]		= 420;

		//1
		_balanceGroupArray[0]	= new float[] {40f, 35f, 25f, 0, 0, 0, 0, 0, 0};
		//병, 저, 아, 큐, 폭, 바, 루, 마, 바
		//1000 : 875 : 625
		
		//2
		_balanceGroupArray[1]	= new float[] {35f, 30f, 29f, 3f, 3f, 0, 0, 0, 0};
		//병, 저, 아, 큐, 폭, 바, 루, 마, 바
		
		//3
		_balanceGroupArray[2]	= new float[] {25f, 27f, 30f, 8f, 6f, 2f, 2f, 0, 0};
		//병, 저, 아, 큐, 폭, 바, 루, 마, 바
		
		//4
		_balanceGroupArray[3]	= new float[] {25f, 25f, 28f, 9f, 6f, 4f, 3f, 0, 0};
		//병, 저, 아, 큐, 폭, 바, 루, 마, 바
		
		//5
		_balanceGroupArray[4]	= new float[] {24f, 24f, 26f, 10f, 8f, 4f, 4f, 0, 0};
		//병, 저, 아, 큐, 폭, 바, 루, 마, 바
		
		//6
		_balanceGroupArray[5]	= new float[] {23f, 23f, 23f, 10f, 9f, 5f, 4f, 1f, 2f};
		//병, 저, 아, 큐, 폭, 바, 루, 마, 바
		
		//7
		_balanceGroupArray[6]	= new float[] {20f, 20f, 20f, 12f, 11f, 5f, 4f, 3f, 5f};
		//병, 저, 아, 큐, 폭, 바, 루, 마, 바

		_balanceGroupArray[7]	= new float[] {14f, 14f, 14f, 12f, 12f, 8f, 4f, 8f, 14f};
		//병, 저, 아, 큐, 폭, 바, 루, 마, 바
		break;
		
			// Any other level starts with a 1.4-second delay and has kinds 0 to 6 from row 0 on,
			// where kinds 5 and 6 each get 0.5 percent.
			default:	_spawnTime	= 1.4f;
		_spawnAreaArray[0]		= 40;
		_spawnAreaArray[1]		= 80;
		_spawnAreaArray[2]		= 120;
		_spawnAreaArray[3]		= 160;
		_spawnAreaArray[4]		= 200;
		_spawnAreaArray[5]		= 240;
		_spawnAreaArray[6]		= 280;

		//1
		_balanceGroupArray[0]	= new float[] {30f, 30f, 29f, 5f, 5f, 0.5f, 0.5f, 0, 0};
		//병, 저, 아, 큐, 폭, 바, 루, 마, 바
		
		//2
		_balanceGroupArray[1]	= new float[] {25f, 25f, 25f, 10f, 10f, 2.5f, 2.5f, 0, 0};
		//병, 저, 아, 큐, 폭, 바, 루, 마, 바
		
		//3
		_balanceGroupArray[2]	= new float[] {22f, 25f, 25f, 9f, 11f, 4f, 4f, 0, 0};
		//병, 저, 아, 큐, 폭, 바, 루, 마, 바

		//4
		_balanceGroupArray[3]	= new float[] {22f, 23f, 23f, 12f, 12f, 4f, 4f, 0, 0};
		//병, 저, 아, 큐, 폭, 바, 루, 마, 바
		
		//5
		_balanceGroupArray[4]	= new float[] {22f, 23f, 23f, 12f, 12f, 4f, 4f, 0, 0};
		//병, 저, 아, 큐, 폭, 바, 루, 마, 바
		
		//6
		_balanceGroupArray[5]	= new float[] {23f, 23f, 23f, 10f, 9f, 5f, 4f, 1f, 2f};
		//병, 저, 아, 큐, 폭, 바, 루, 마, 바
		
		//7
		_balanceGroupArray[6]	= new float[] {20f, 20f, 20f, 12f, 11f, 5f, 4f, 3f, 5f};
		//병, 저, 아, 큐, 폭, 바, 루, 마, 바

		_balanceGroupArray[7]	= new float[] {14f, 14f, 14f, 12f, 12f, 8f, 4f, 8f, 14f};
		//병, 저, 아, 큐, 폭, 바, 루, 마, 바
		break;
		}
	}
}
