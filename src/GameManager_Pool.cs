/*
 * Keeps reusable pools of bombs, blasts, enemy bullets and missiles, enemy-destroy effects and
 * trails, so gameplay code turns on existing objects instead of creating and destroying them.
 * Awake builds a root container with one child storage object per kind and loads the sprite atlas
 * and prefabs from Resources. Start then fills every pool, which depends on Awake having run
 * first. Each Pooled method scans its list for the first inactive object, places and configures
 * it, activates it and returns its component. An object is free again as soon as something
 * deactivates it. When none is free, the pool grows by one and the scan repeats.
 */
using UnityEngine;
using System.Collections.Generic;

using CodeStage.AntiCheat.ObscuredTypes;

public class GameManager_Pool : MonoBehaviour
{

    /// <summary>
    /// Every sprite found under the object atlas path, loaded once in Awake and exposed for other
    /// code to read.
    /// </summary>
    [HideInInspector]
    public Sprite[] _BombImgArray = null;
    /// <summary>
    /// Root of all pooled objects; each storage object below is parented to it, so the pools sit
    /// under one scene object.
    /// </summary>
    [HideInInspector]
    public GameObject _poolContainer = null;
    /// <summary>
    /// Parents for the pooled instances of each kind; new objects, whether made in Start or while
    /// growing a pool, are placed under the matching one.
    /// </summary>
    private GameObject _BombStorage = null;
    private GameObject _BlastStorage = null;
    private GameObject _ProjectileStorage = null;
    private GameObject _DestroyStorage = null;
    private GameObject _TrailStorage = null;
    private GameObject _BombPrefab = null;
    private GameObject _BlastPrefab = null;
    /// <summary>
    /// Index 0 is the bullet prefab and index 1 the missile prefab; PooledProjectile chooses
    /// between them with its missile flag.
    /// </summary>
    private GameObject[] _ProjectilePrefabArray = null;
    private GameObject _DestroyPrefab = null;
    private GameObject _TrailPrefab = null;
    /// <summary>
    /// Starting pool sizes used by Start. The blast pool reuses the bomb count, so both start at
    /// 100 objects; bullets and missiles get 5 each, destroy effects 15 and trails 5. These only
    /// set the starting size, since a Pooled call grows its list whenever every object is busy.
    /// </summary>
    private int _bombAmount = 100;
    private int _projectileAmount = 5;
    private int _destroyAmount = 15;
    private int _trailAmount = 5;
    /// <summary>
    /// Each list holds the component of every pooled object of its kind, active or not; entries are
    /// only appended, never removed.
    /// </summary>
    private List<Snake_Bomb> _BombList = new List<Snake_Bomb>();
    private List<Snake_Blast> _BlastList = new List<Snake_Blast>();
    private List<Enemy_Projectile> _EnemyBulletList = new List<Enemy_Projectile>();
    private List<Enemy_Projectile> _EnemyMissileList = new List<Enemy_Projectile>();
    private List<Enemy_Destroy> _DestroyList = new List<Enemy_Destroy>();
    private List<Obj_Trail> _TrailList = new List<Obj_Trail>();

    void Awake()
    {
        // Storage objects are created before Start runs, because every Pool and Pooled method
        // parents its instances under them.
        _poolContainer = new GameObject("poolContainer");
        _BombStorage = new GameObject("bombStorage");
        _BombStorage.transform.parent = _poolContainer.transform;
        _BlastStorage = new GameObject("blastStorage");
        _BlastStorage.transform.parent = _poolContainer.transform;
        _ProjectileStorage = new GameObject("projectileStorage");
        _ProjectileStorage.transform.parent = _poolContainer.transform;
        _DestroyStorage = new GameObject("destroyContainer");
        _DestroyStorage.transform.parent = _poolContainer.transform;
        _TrailStorage = new GameObject("trailStorage");
        _TrailStorage.transform.parent = _poolContainer.transform;
        
        _BombImgArray = Resources.LoadAll<Sprite>("Sprites/Objects/objectAtlas");
        _BombPrefab = Resources.Load<GameObject>("Prefabs/Player/playerBomb2D");
        _BlastPrefab = Resources.Load<GameObject>("Prefabs/Particles/playerBlast2D");
        _ProjectilePrefabArray = new GameObject[2] { 
            Resources.Load<GameObject>("Prefabs/Enemies/Projectiles/enemyProjectile2D_00_bullet"), 
            Resources.Load<GameObject>("Prefabs/Enemies/Projectiles/enemyProjectile2D_01_missile") 
        };
        _DestroyPrefab = Resources.Load<GameObject>("Prefabs/Particles/enemy2D_Destroy");
        _TrailPrefab = Resources.Load<GameObject>("Prefabs/Other/trail2D");
    }

    /// <summary>
    /// Fills every pool once; Awake has already created the storage parents and loaded the prefabs
    /// these calls instantiate.
    /// </summary>
    void Start()
    {
        PoolBombs();
        PoolBlasts();
        PoolProjectiles();
        PoolDestroys();
        PoolTrails();
    }

    private void PoolBombs()
    {
        // Each instance is deactivated right after creation, which is what marks it as free for
        // PooledBomb to hand out.
        for (int count = 0; count < _bombAmount; count++)
        {
            GameObject objPooled = Instantiate(_BombPrefab);
            objPooled.transform.parent = _BombStorage.transform;
            objPooled.SetActive(false);

            Snake_Bomb scriptPool = objPooled.GetComponent<Snake_Bomb>();
            _BombList.Add(scriptPool);
        }
    }

    private void PoolBlasts()
    {
        // Sized with _bombAmount, giving one pooled blast per pooled bomb.
        for (int count = 0; count < _bombAmount; count++)
        {
            GameObject objPooled = Instantiate(_BlastPrefab);
            objPooled.transform.parent = _BlastStorage.transform;
            objPooled.SetActive(false);

            Snake_Blast scriptPool = objPooled.GetComponent<Snake_Blast>();
            _BlastList.Add(scriptPool);
        }
    }

    /// <summary>
    /// Bullets and missiles share one storage parent but are kept in separate lists, so a request
    /// for one kind never returns the other.
    /// </summary>
    private void PoolProjectiles()
    {
        for (int count = 0; count < _projectileAmount; count++)
        {
            GameObject objPooled = Instantiate(_ProjectilePrefabArray[0]);
            objPooled.transform.parent = _ProjectileStorage.transform;
            objPooled.SetActive(false);

            Enemy_Projectile scriptPool = objPooled.GetComponent<Enemy_Projectile>();
            _EnemyBulletList.Add(scriptPool);
        }
        for (int count = 0; count < _projectileAmount; count++)
        {
            GameObject objPooled = Instantiate(_ProjectilePrefabArray[1]);
            objPooled.transform.parent = _ProjectileStorage.transform;
            objPooled.SetActive(false);

            Enemy_Projectile scriptPool = objPooled.GetComponent<Enemy_Projectile>();
            _EnemyMissileList.Add(scriptPool);
        }
    }
    private void PoolDestroys()
    {
        for (int count = 0; count < _destroyAmount; count++)
        {
            GameObject objPooled = Instantiate(_DestroyPrefab);
            objPooled.transform.parent = _DestroyStorage.transform;
            objPooled.SetActive(false);

            Enemy_Destroy scriptPool = objPooled.GetComponent<Enemy_Destroy>();
            _DestroyList.Add(scriptPool);
        }
    }
    private void PoolTrails()
    {
        for (int count = 0; count < _trailAmount; count++)
        {
            GameObject objPooled = Instantiate(_TrailPrefab);
            objPooled.transform.parent = _TrailStorage.transform;
            objPooled.SetActive(false);

            Obj_Trail scriptPool = objPooled.GetComponent<Obj_Trail>();
            _TrailList.Add(scriptPool);
        }
    }

    /// <summary>
    /// Returns a free bomb already placed and armed. Radius and damage are written before
    /// SetActive(true), so any code that runs when the object is enabled already sees the new
    /// values. After the pool grows, the new inactive bomb sits at the end of the list and the next
    /// pass of the while loop reaches it.
    /// </summary>
    public Snake_Bomb PooledBomb(Vector2 position, float blastRadius, float blastDamage)
    {
        while (true)
        {
            for (int index = 0; index < _BombList.Count; index++)
            {
                // activeInHierarchy serves as the free flag: an object stays free until it is
                // activated here and becomes free again once something deactivates it.
                if (_BombList[index].gameObject.activeInHierarchy == false)
                {
                    _BombList[index]._blastRadius = blastRadius;
                    _BombList[index]._blastDamage = blastDamage;
                    _BombList[index].transform.position = position;
                    _BombList[index].gameObject.SetActive(true);
                    return _BombList[index];
                }
            }
            // No free bomb was found, so one more inactive instance is added, growing the pool
            // permanently, and the while loop scans again.
            GameObject objPooled = Instantiate(_BombPrefab);
            objPooled.transform.parent = _BombStorage.transform;
            objPooled.SetActive(false);

            Snake_Bomb scriptPool = objPooled.GetComponent<Snake_Bomb>();
            _BombList.Add(scriptPool);
        }
    }

    /// <summary>
    /// Same scan-or-grow pattern as PooledBomb, setting only the position before activation.
    /// </summary>
    public Snake_Blast PooledExplosion(Vector2 v2_Pos)
    {
        while (true)
        {
            for (int index = 0; index < _BlastList.Count; index++)
            {
                if (_BlastList[index].gameObject.activeInHierarchy == false)
                {
                    _BlastList[index].transform.position = v2_Pos;
                    _BlastList[index].gameObject.SetActive(true);
                    return _BlastList[index];
                }
            }
            GameObject objPooled = Instantiate(_BlastPrefab);
            objPooled.transform.parent = _BlastStorage.transform;
            objPooled.SetActive(false);

            Snake_Blast scriptPool = objPooled.GetComponent<Snake_Blast>();
            _BlastList.Add(scriptPool);
        }
    }

    /// <summary>
    /// b_isMissile selects both the list searched and the prefab used to grow it, so missiles come
    /// from prefab index 1 and bullets from index 0. Position and rotation are set before
    /// activation.
    /// </summary>
    public Enemy_Projectile PooledProjectile(bool b_isMissile, Vector2 v2_Pos, Quaternion q_Rot)
    {
        while (true)
        {
            if (b_isMissile)
            {
                for (int index = 0; index < _EnemyMissileList.Count; index++)
                {
                    if (_EnemyMissileList[index].gameObject.activeInHierarchy == false)
                    {
                        _EnemyMissileList[index].transform.position = v2_Pos;
                        _EnemyMissileList[index].transform.rotation = q_Rot;
                        _EnemyMissileList[index].gameObject.SetActive(true);
                        return _EnemyMissileList[index];
                    }
                }
                GameObject objPooled = Instantiate(_ProjectilePrefabArray[1]);
                objPooled.transform.parent = _ProjectileStorage.transform;
                objPooled.SetActive(false);

                Enemy_Projectile scriptPool = objPooled.GetComponent<Enemy_Projectile>();
                _EnemyMissileList.Add(scriptPool);
            }
            else
            {
                for (int index = 0; index < _EnemyBulletList.Count; index++)
                {
                    if (_EnemyBulletList[index].gameObject.activeInHierarchy == false)
                    {
                        _EnemyBulletList[index].transform.position = v2_Pos;
                        _EnemyBulletList[index].transform.rotation = q_Rot;
                        _EnemyBulletList[index].gameObject.SetActive(true);
                        return _EnemyBulletList[index];
                    }
                }
                GameObject objPooled = Instantiate(_ProjectilePrefabArray[0]);
                objPooled.transform.parent = _ProjectileStorage.transform;
                objPooled.SetActive(false);

                Enemy_Projectile scriptPool = objPooled.GetComponent<Enemy_Projectile>();
                _EnemyBulletList.Add(scriptPool);
            }
        }
    }

    /// <summary>
    /// Returns a free destroy effect moved to v2_Pos, growing _DestroyList by one instance whenever
    /// all of them are active.
    /// </summary>
    public Enemy_Destroy PooledDestroy(Vector2 v2_Pos, float f_scale)
    {
        while (true)
        {
            for (int index = 0; index < _DestroyList.Count; index++)
            {
                if (_DestroyList[index].gameObject.activeInHierarchy == false)
                {
                    _DestroyList[index].transform.position = v2_Pos;
                    _DestroyList[index].gameObject.SetActive(true);
                    return _DestroyList[index];
                }
            }
            GameObject objPooled = Instantiate(_DestroyPrefab);
            objPooled.transform.parent = _DestroyStorage.transform;
            objPooled.SetActive(false);

            Enemy_Destroy scriptPool = objPooled.GetComponent<Enemy_Destroy>();
            _DestroyList.Add(scriptPool);
        }
    }

    /// <summary>
    /// Returns a free trail moved to v2_Pos; with only 5 made in Start, a sixth trail in use at the
    /// same time adds a new pooled instance.
    /// </summary>
    public Obj_Trail PooledTrail(Vector2 v2_Pos)
    {
        while (true)
        {
            for (int index = 0; index < _TrailList.Count; index++)
            {
                if (_TrailList[index].gameObject.activeInHierarchy == false)
                {
                    _TrailList[index].transform.position = v2_Pos;
                    _TrailList[index].gameObject.SetActive(true);
                    return _TrailList[index];
                }
            }
            GameObject objPooled = Instantiate(_TrailPrefab);
            objPooled.transform.parent = _TrailStorage.transform;
            objPooled.SetActive(false);

            Obj_Trail scriptPool = objPooled.GetComponent<Obj_Trail>();
            _TrailList.Add(scriptPool);
        }
    }
}
