/*
 * Drives invasion sections. Each section sets a score threshold, enemy spawn parameters and a boss
 * count, and play moves to the next section when the score passes the threshold. SectionControl
 * loads a section through GetSection, starts enemy spawning, waits for the score and stops
 * spawning before loading the next. Update keeps the number of live bosses up to the section's
 * boss count, counts fever time down and feeds section progress to the section bar. EnemyCnt is
 * the entry point for kills: it adds score, and for bosses it frees a boss slot and triggers
 * fever.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using Util;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

public class InvasionManager_Section : MonoBehaviour
{
    /// <summary>
    /// Current section number, static so SectionNo can be read without an instance; Awake resets it
    /// to 1 for each play.
    /// </summary>
    private static ObscuredInt _stnNo;
    /// <summary>
    /// Seconds of fever left; boss kills add to it and Update counts it down to zero.
    /// </summary>
    public float _feverTime = 0f;

    /// <summary>
    /// Cumulative score threshold for finishing the current section; each GetSection call adds that
    /// section's _addScore to it.
    /// </summary>
    private int _maxScore = 0;
    private int _addScore = 0;
    private int _bossCnt = 0;
    private int _genCnt = 0;
    [HideInInspector]
    public float _genRate = 0f;
    [HideInInspector]
    public float _monSpd = 0f;
    [HideInInspector]
    public int _mutPer = 0;
    private int _bossMin = 0;
    private int _bossMax = 0;

    /// <summary>
    /// Bosses spawned and not yet killed; CreateBoss raises it and a boss kill in EnemyCnt lowers
    /// it.
    /// </summary>
    private int _activeBossCnt = 0;
    /// <summary>
    /// Set by the first FeverEffects call and never cleared, so only one fever loop runs per
    /// component.
    /// </summary>
    private bool _isFeverControl = false;

    private NGUIInvasion_SectionBar _SectionBar;

    public static int SectionNo
    {
        get
        {
            return _stnNo;
        }
    }

    void Awake()
    {
        _stnNo = 1;
    }

    void Start()
    {
        _SectionBar = FindObjectOfType(typeof(NGUIInvasion_SectionBar)) as NGUIInvasion_SectionBar;
        StartCoroutine(SectionControl());
    }

    void Update()
    {
        // Runs even while paused and spawns at most one boss per frame until the live count
        // reaches _bossCnt, so each boss kill is replaced on the next frame as long as the
        // section's count allows it.
        if (_activeBossCnt < _bossCnt)
        {
            CreateBoss();
        }
        if (GameManager._isPause == false)
        {
            if (_feverTime > 0)
                _feverTime -= Time.deltaTime;
            else if (_feverTime < 0)
                _feverTime = 0;

            // The section bar is given the progress from the previous threshold to the current one.
            _SectionBar.FillAmount = Mathf.Clamp01(1f - (_maxScore - InvasionManager.Instance._score) / (float)_addScore);
        }
    }

    IEnumerator SectionControl()
    {
        // Built once and reused; the lambda reads _maxScore on every check, so it follows the
        // threshold raised by each GetSection call. The score must exceed the threshold, not just
        // reach it.
        WaitUntil WaitScore = new WaitUntil(() => InvasionManager.Instance._score > _maxScore); 

        // Section 1 goes through the same load, first spawn, wait and stop steps as each pass of
        // the loop below.
        GetSection((int)_stnNo);
        
        GameManager.Instance._EnemyManager.InvasionFirstSpawn(_genCnt);
        GameManager.Instance._EnemyManager.InvasionEnemySpawn();

        yield return WaitScore;

        GameManager.Instance._EnemyManager.StopEnemySpawn();

        while (true)
        {
            // The loop never ends on its own; it stops only when the coroutine or its object does.
            _stnNo++;

            GetSection((int)_stnNo);

            GameManager.Instance._EnemyManager.InvasionFirstSpawn(_genCnt);
            GameManager.Instance._EnemyManager.InvasionEnemySpawn();
            yield return WaitScore;

            GameManager.Instance._EnemyManager.StopEnemySpawn();
        }
    }

    /// <summary>
    /// Sections 1 to 10 are read from the invasion XML data by STNNO. Past 10, only the score step,
    /// boss count and initial spawn count change: each section adds 500 more points, one more boss
    /// and one more enemy. Rate, speed, mutation and boss range keep the section 10 values. For
    /// example, if section 10 had a score step of 2000, sections 11 and 12 add 2500 and 3000 to
    /// _maxScore.
    /// </summary>
    private void GetSection(int sectionNo)
    {
        if (sectionNo <= 10)
        {
            XmlNode _SectionNode = Other.FindNode(DataManager.InvasionNodeList, "STNNO", sectionNo);
            _addScore = int.Parse(Other.FindText(_SectionNode, "STNSCORE"));
            _bossCnt = int.Parse(Other.FindText(_SectionNode, "BOSSCNT"));
            _genCnt = int.Parse(Other.FindText(_SectionNode, "GENCNT"));
            // Decimal values are parsed with the invariant culture, so a dot separator reads the
            // same under any device locale.
            _genRate = float.Parse(Other.FindText(_SectionNode, "GENRATE"), System.Globalization.CultureInfo.InvariantCulture);
            _monSpd = float.Parse(Other.FindText(_SectionNode, "MONSPD"), System.Globalization.CultureInfo.InvariantCulture);
            _mutPer = int.Parse(Other.FindText(_SectionNode, "MUTPER"));
            _bossMin = int.Parse(Other.FindText(_SectionNode, "BOSSMIN"));
            _bossMax = int.Parse(Other.FindText(_SectionNode, "BOSSMAX"));
        }
        else
        {
            _addScore += 500;
            _bossCnt++;
            _genCnt++;
        }
        _maxScore += _addScore;
    }
    void Fever()
    {
        StartCoroutine(FeverCongrats());
    }

    /// <summary>
    /// Captures the player's position once, then fires 12 rounds with a Coroutine.HalfSecond wait
    /// between them. Each round places four time bombs 90 degrees apart at that same spot. The base
    /// angle steps by 45 degrees, so round 0 uses 0, 90, 180 and 270 and round 1 uses 45, 135, 225
    /// and 315.
    /// </summary>
    IEnumerator FeverCongrats()
    {
        Vector2 _Pos = GameManager.Instance._Player.transform.position;
        for (int index = 0; index < 12; index++)
        {
            CreateObject.TimeBomb(_Pos, 3f, 1f, 1f, index * 45f);
            CreateObject.TimeBomb(_Pos, 3f, 1f, 1f, index * 45f + 90f);
            CreateObject.TimeBomb(_Pos, 3f, 1f, 1f, index * 45f + 180f);
            CreateObject.TimeBomb(_Pos, 3f, 1f, 1f, index * 45f + 270f);
            yield return Coroutine.HalfSecond;
        }
    }

    /// <summary>
    /// Only the first call runs; later calls return at once because _isFeverControl stays set.
    /// While play continues, each tick with fever time remaining spawns a random time bomb and
    /// three player projectiles, then the loop waits until fever time is positive again. If the
    /// player is gone the coroutine ends, and no later fever restarts it.
    /// </summary>
    IEnumerator FeverEffects()
    {
        if (!_isFeverControl)
        {
            _isFeverControl = true;

            GameObject _Bullet = Resources.Load<GameObject>("Prefabs/Player/playerProjectile2D");

            WaitUntil WaitFever = new WaitUntil(()=>_feverTime > 0f);

            while (GameManager.Instance._isPlaying)
            {
                while (_feverTime > 0f)
                {
                    if (!GameManager.Instance._Player)
                    {
                        yield break;
                    }
                    CreateObject.TimeBomb(GameManager.Instance._Player.transform.position, Random.Range(2f, 4f), Random.Range(0f, 1f), 1f);
                    // The three shots start one unit ahead of the player along its local up axis,
                    // aimed straight ahead and turned 30 degrees to each side about z.
                    CreateObject.PlayerProjectile(_Bullet, GameManager.Instance._Player.transform.position + GameManager.Instance._Player.transform.TransformDirection(Vector2.up), GameManager.Instance._Player.transform.rotation, false);
                    CreateObject.PlayerProjectile(_Bullet, GameManager.Instance._Player.transform.position + GameManager.Instance._Player.transform.TransformDirection(Vector2.up), Quaternion.Euler(GameManager.Instance._Player.transform.eulerAngles + new Vector3(0f, 0f, 30f)), false);
                    CreateObject.PlayerProjectile(_Bullet, GameManager.Instance._Player.transform.position + GameManager.Instance._Player.transform.TransformDirection(Vector2.up), Quaternion.Euler(GameManager.Instance._Player.transform.eulerAngles + new Vector3(0f, 0f, -30f)), false);
                    yield return Coroutine.TenthASecond;
                }
                yield return WaitFever;
            }
        }
    }

    /// <summary>
    /// Kills are ignored once play has ended. A boss kill also adds fever time and triggers fever,
    /// but only while the player is alive; the fever loop is started once for the play.
    /// </summary>
    public void EnemyCnt(GameObject enemy, bool isMut, bool isBoss)
    {
        if (GameManager.Instance._isPlaying)
        {
            if (isBoss)
            {
                // Freeing the boss slot lets Update spawn a replacement on the next frame.
                _activeBossCnt--;

                if (GameManager.Instance._Player)
                {
                    GameObject.Find("textBalloon_Container").GetComponent<NGUIGame_TextBalloon>().ShowFeverBalloons();
                    Fever();
                    // Fever time accumulates, so a boss killed during fever extends it by
                    // Lib.Bal._feverOnTime.
                    _feverTime += Lib.Bal._feverOnTime;
                    StartCoroutine(FeverEffects());
                }
            }
            SetScore(enemy, isMut, isBoss);
        }
    }

    private void CreateBoss()
    {
        _activeBossCnt++;

        int _monIndex = 0;
        // The int overload of Random.Range excludes _bossMax, so with a range of 21 to 24 the draw
        // is 21, 22 or 23, giving monster indexes 0, 1 or 2.
        int _bossIndex = Random.Range(_bossMin, _bossMax);

        switch (_bossIndex)
        {
            case 29:
                _monIndex = 8;
                break;
            case 28:
                _monIndex = 7;
                break;
            case 27:
                _monIndex = 6;
                break;
            case 26:
                _monIndex = 5;
                break;
            case 25:
                _monIndex = 4;
                break;
            case 24:
                _monIndex = 3;
                break;
            case 23:
                _monIndex = 2;
                break;
            case 22:
                _monIndex = 1;
                break;
            case 21:
                _monIndex = 0;
                break;
            // Any value outside 21 to 29 is logged and the spawn falls back to monster index 0.
            default:
                Debug.Log("Wrong Index: " + _bossIndex);
                break;
        }

        GameObject enemy = GameManager.Instance._EnemyManager.EnemySpawn(_monIndex);
        enemy.GetComponent<Enemy_Move>()._isBoss = true;
    }

    private void SetScore(GameObject go_Enemy, bool b_isMut, bool b_isBoss)
    {
        int _EnemyScore = 0;

        // Matches on the instance name, which carries the (Clone) suffix Unity adds on
        // Instantiate. The mutant check comes first, so an enemy reported as both mutant and boss
        // gets the mutant value. An unknown name is logged and adds 0.
        switch (go_Enemy.name)
        {
            case "enemy2D_08_madDog(Clone)":
                if (b_isMut)
                {
                    _EnemyScore = 80;
                }
                else if (b_isBoss)
                {
                    _EnemyScore = 700;
                }
                else
                {
                    _EnemyScore = 40;
                }
                break;
            case "enemy2D_07_raiden(Clone)":
                if (b_isMut)
                {
                    _EnemyScore = 120;
                }
                else if (b_isBoss)
                {
                    _EnemyScore = 1000;
                }
                else
                {
                    _EnemyScore = 60;
                }
                break;
            case "enemy2D_06_carrier(Clone)":
                if (b_isMut)
                {
                    _EnemyScore = 100;
                }
                else if (b_isBoss)
                {
                    _EnemyScore = 800;
                }
                else
                {
                    _EnemyScore = 50;
                }
                break;
            case "enemy2D_05_valkyrie(Clone)":
                if (b_isMut)
                {
                    _EnemyScore = 80;
                }
                else if (b_isBoss)
                {
                    _EnemyScore = 700;
                }
                else
                {
                    _EnemyScore = 40;
                }
                break;
            case "enemy2D_04_wraith(Clone)":
                if (b_isMut)
                {
                    _EnemyScore = 60;
                }
                else if (b_isBoss)
                {
                    _EnemyScore = 600;
                }
                else
                {
                    _EnemyScore = 30;
                }
                break;
            case "enemy2D_03_rockWormHead(Clone)":
                if (b_isMut)
                {
                    _EnemyScore = 60;
                }
                else if (b_isBoss)
                {
                    _EnemyScore = 500;
                }
                else
                {
                    _EnemyScore = 30;
                }
                break;
            case "enemy2D_02_apache(Clone)":
                if (b_isMut)
                {
                    _EnemyScore = 20;
                }
                else if (b_isBoss)
                {
                    _EnemyScore = 300;
                }
                else
                {
                    _EnemyScore = 10;
                }
                break;
            case "enemy2D_01_blackEagle(Clone)":
                if (b_isMut)
                {
                    _EnemyScore = 20;
                }
                else if (b_isBoss)
                {
                    _EnemyScore = 300;
                }
                else
                {
                    _EnemyScore = 10;
                }
                break;
            case "enemy2D_00_tomcat(Clone)":
                if (b_isMut)
                {
                    _EnemyScore = 20;
                }
                else if (b_isBoss)
                {
                    _EnemyScore = 300;
                }
                else
                {
                    _EnemyScore = 10;
                }
                break;
            default:
                Debug.Log("Wrong Index: " + go_Enemy.name);
                break;
        }

        InvasionManager.Instance._score += _EnemyScore;
    }
}
