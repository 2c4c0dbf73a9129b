/*
 * Spawns items, documents, coins and keys for each game mode at random points within 20 units of
 * the world origin. Every spawn coroutine uses the same placement test: a point is kept only if
 * four 2-unit raycasts (up, down, right, left) hit no wall and it lies more than 10 units from the
 * player. A rejected point is retried on the next frame. The loops run while the player exists,
 * and StopItemSpawn ends all of them. Coin chances come from a table that CoinBalance fills per
 * level. AreaIndexControl picks the row in use, advancing it as the game timer passes each
 * threshold in _spawnAreaArray, so CoinBalance must run before the coin coroutines read the table.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager_Item : MonoBehaviour
{
    // object
    [HideInInspector]
    public GameObject _ItemContainer;

    // array & list
    [HideInInspector]
    public GameObject[] _ItemArray;
    [HideInInspector]
    public GameObject[] _CoinArray;
    /// <summary>
    /// Only read here: the tutorial spawner waits until its Count falls below the requested item
    /// count.
    /// </summary>
    public List<Item_General> _ActiveItemList = new List<Item_General>();

    // method
    private int _spawnAreaIndex;
    /// <summary>
    /// Timer thresholds (60, 120, 180 once CoinBalance runs); passing threshold n moves the coin
    /// table to row n + 1.
    /// </summary>
    private float[] _spawnAreaArray = new float[3];
    /// <summary>
    /// Four rows of {small coin weight, big coin weight}; each row stays null until CoinBalance
    /// allocates it.
    /// </summary>
    private float[][] _coinInfoArray = new float[4][];

    // awake
    private void Awake()
    {
        _ItemContainer = new GameObject("itemContainer");

        _ItemArray = Resources.LoadAll<GameObject>("Prefabs/Items/Items");
        _CoinArray = Resources.LoadAll<GameObject>("Prefabs/Items/Coins");
    }

    // start
    public void TutorialStart(int itemCnt) { StartCoroutine(ItemSpawn(itemCnt)); }
    public void ClassicStart()
    {
        // Keys spawn only outside the V1_Google build mode and not on the first play.
        if (DataManager.BuildMode != Lib.Enum.BuildMode.V1_Google && !TitleManager._firstPlay)
        {
            StartCoroutine(KeySpawn());
        }
        StartCoroutine(ItemSpawn());

        // Fills the coin table before the coin coroutines start, since they index it on their
        // first pass.
        CoinBalance(ClassicManager._level);
        StartCoroutine(SmallCoinSpawn());
        StartCoroutine(BigCoinSpawn());
        StartCoroutine(AreaIndexControl());
    }
    private IEnumerator AreaIndexControl()
    {
        // The index rises at most once per wait and stops at 3, the last row of _coinInfoArray.
        // Example: with the timer at 130, one pass moves 0 to 1, the next moves 1 to 2, and it
        // stays at 2 until the timer passes 180.
        while (_spawnAreaIndex < 3)
        {
            if ((float)GameManager.Instance._timer > _spawnAreaArray[_spawnAreaIndex])
            {
                _spawnAreaIndex++;
            }

            yield return Coroutine.WaitPause;
        }
    }

    public void ChallengeStartItemSpawn() { StartCoroutine(ItemSpawn()); }
    public void ChallengeDocumentSpawn() { StartCoroutine(DocumentSpawn()); }

    // stop
    public void StopItemSpawn() { StopAllCoroutines(); }

    // invasion method
    public void InvasionStart() { StartCoroutine(ItemSpawn()); }

    // coroutine
    private IEnumerator ItemSpawn(int itemCnt)
    {
        // One WaitUntil is reused for every pass; each attempt, kept or rejected, waits until
        // fewer than itemCnt items are in _ActiveItemList.
        WaitUntil WaitItemCnt = new WaitUntil(() => _ActiveItemList.Count < itemCnt);
        Vector2 _Pos;

        while (GameManager.Instance._Player)
        {
            // insideUnitCircle scaled by 20 gives a point within radius 20 of the world origin,
            // not of the player.
            _Pos = UnityEngine.Random.insideUnitCircle * 20.0f;

            // Walls are tested only along the four axis directions within 2 units; a wall on a
            // diagonal does not reject the point.
            if (!Physics2D.Raycast(_Pos, Vector2.up, 2.0f, Lib.Layer._wallLayer).collider)
            {
                if (!Physics2D.Raycast(_Pos, Vector2.down, 2.0f, Lib.Layer._wallLayer).collider)
                {
                    if (!Physics2D.Raycast(_Pos, Vector2.right, 2.0f, Lib.Layer._wallLayer).collider)
                    {
                        if (!Physics2D.Raycast(_Pos, Vector2.left, 2.0f, Lib.Layer._wallLayer).collider)
                        {
                            // Items never appear within 10 units of the player.
                            if (Vector2.Distance(_Pos, GameManager.Instance._Player.transform.position) > 10.0f)
                            {
                                GameObject _Item = Instantiate(_ItemArray[UnityEngine.Random.Range(0, _ItemArray.Length)], _Pos, Quaternion.identity);
                                // In the tutorial scene each spawned item also gets an on-screen
                                // indicator on game_Panel.
                                if (SceneManager.GetActiveScene().buildIndex == Lib.Scn._11TutorialPlay)
                                {
                                    Util.GameNGUI.TutorialIndicator(GameObject.Find("game_Panel"), _Item.transform, false);
                                }
                            }
                        }
                    }
                }
            }

            yield return WaitItemCnt;
        }
    }
    private IEnumerator ItemSpawn()
    {
        Vector2 _Pos;

        yield return StartCoroutine(Coroutine.WaitForSecondsInPlay(3.0f));

        while (GameManager.Instance._Player)
        {
            _Pos = UnityEngine.Random.insideUnitCircle * 20.0f;

            if (!Physics2D.Raycast(_Pos, Vector2.up, 2.0f, Lib.Layer._wallLayer).collider)
            {
                if (!Physics2D.Raycast(_Pos, Vector2.down, 2.0f, Lib.Layer._wallLayer).collider)
                {
                    if (!Physics2D.Raycast(_Pos, Vector2.right, 2.0f, Lib.Layer._wallLayer).collider)
                    {
                        if (!Physics2D.Raycast(_Pos, Vector2.left, 2.0f, Lib.Layer._wallLayer).collider)
                        {
                            if (Vector2.Distance(_Pos, GameManager.Instance._Player.transform.position) > 10.0f)
                            {
                                Instantiate(_ItemArray[UnityEngine.Random.Range(0, _ItemArray.Length)], _Pos, Quaternion.identity);

                                // The wait follows only an actual spawn, so spawns are paced by
                                // this wait while rejected points cost one frame each.
                                yield return StartCoroutine(Coroutine.WaitForSecondsInPlay(1.5f, 2.5f));
                            }
                        }
                    }
                }
            }

            // Yielding 0 waits one frame, so a run of rejected points never spins within a single
            // frame.
            yield return 0;
        }
    }
    private IEnumerator DocumentSpawn()
    {
        Vector2 _Pos;
        // The document prefab is loaded once when the coroutine starts, not on every spawn.
        GameObject go_Document = Resources.Load<GameObject>("Prefabs/Items/Others/item2D_00_document");

        yield return StartCoroutine(Coroutine.WaitForSecondsInPlay(3.0f));

        while (GameManager.Instance._Player)
        {
            _Pos = UnityEngine.Random.insideUnitCircle * 20.0f;

            if (!Physics2D.Raycast(_Pos, Vector2.up, 2.0f, Lib.Layer._wallLayer).collider)
            {
                if (!Physics2D.Raycast(_Pos, Vector2.down, 2.0f, Lib.Layer._wallLayer).collider)
                {
                    if (!Physics2D.Raycast(_Pos, Vector2.right, 2.0f, Lib.Layer._wallLayer).collider)
                    {
                        if (!Physics2D.Raycast(_Pos, Vector2.left, 2.0f, Lib.Layer._wallLayer).collider)
                        {
                            if (Vector2.Distance(_Pos, GameManager.Instance._Player.transform.position) > 10.0f)
                            {
                                Instantiate(go_Document, _Pos, Quaternion.identity);

                                yield return StartCoroutine(Coroutine.WaitForSecondsInPlay(1.5f, 2.5f));
                            }
                        }
                    }
                }
            }

            yield return 0;
        }
    }
    private IEnumerator SmallCoinSpawn()
    {
        Vector2 _Pos;
        float _spawnPercent;

        yield return StartCoroutine(Coroutine.WaitForSecondsInPlay(4.0f));

        while (GameManager.Instance._Player)
        {
            _Pos = UnityEngine.Random.insideUnitCircle * 20.0f;
            // The chance is re-read every pass, so a row change from AreaIndexControl applies at
            // once. Example: level 0, row 0 has weight 6, giving 6 × 0.05 = 0.3, a 30% chance per
            // accepted point.
            _spawnPercent = _coinInfoArray[_spawnAreaIndex][0]*0.05f;

            if (!Physics2D.Raycast(_Pos, Vector2.up, 2.0f, Lib.Layer._wallLayer).collider)
            {
                if (!Physics2D.Raycast(_Pos, Vector2.down, 2.0f, Lib.Layer._wallLayer).collider)
                {
                    if (!Physics2D.Raycast(_Pos, Vector2.right, 2.0f, Lib.Layer._wallLayer).collider)
                    {
                        if (!Physics2D.Raycast(_Pos, Vector2.left, 2.0f, Lib.Layer._wallLayer).collider)
                        {
                            if (Vector2.Distance(_Pos, GameManager.Instance._Player.transform.position) > 10.0f)
                            {
                                if (UnityEngine.Random.value < _spawnPercent)
                                {
                                    Instantiate(_CoinArray[0], _Pos, Quaternion.identity);
                                }

                                // The wait follows every accepted point, even when the roll fails,
                                // so coin attempts are paced at the same rate whatever the chance.
                                yield return StartCoroutine(Coroutine.WaitForSecondsInPlay(2.5f, 3.5f));
                            }
                        }
                    }
                }
            }

            yield return 0;
        }
    }
    private IEnumerator BigCoinSpawn()
    {
        Vector2 _Pos;
        float _spawnPercent;

        yield return StartCoroutine(Coroutine.WaitForSecondsInPlay(4.0f));

        while (GameManager.Instance._Player)
        {
            _Pos = UnityEngine.Random.insideUnitCircle * 20.0f;
            // Level 0 and 1 rows 0 have big-coin weight 0, so no big coins appear before the first
            // threshold; at level 2, row 3 gives 6 × 0.05 = 0.3.
            _spawnPercent = _coinInfoArray[_spawnAreaIndex][1] * 0.05f;

            if (!Physics2D.Raycast(_Pos, Vector2.up, 2.0f, Lib.Layer._wallLayer).collider)
            {
                if (!Physics2D.Raycast(_Pos, Vector2.down, 2.0f, Lib.Layer._wallLayer).collider)
                {
                    if (!Physics2D.Raycast(_Pos, Vector2.right, 2.0f, Lib.Layer._wallLayer).collider)
                    {
                        if (!Physics2D.Raycast(_Pos, Vector2.left, 2.0f, Lib.Layer._wallLayer).collider)
                        {
                            if (Vector2.Distance(_Pos, GameManager.Instance._Player.transform.position) > 10.0f)
                            {
                                if (UnityEngine.Random.value < _spawnPercent)
                                {
                                    Instantiate(_CoinArray[1], _Pos, Quaternion.identity);
                                }

                                yield return StartCoroutine(Coroutine.WaitForSecondsInPlay(2.5f, 3.5f));
                            }
                        }
                    }
                }
            }

            yield return 0;
        }
    }
    private IEnumerator KeySpawn()
    {
        Vector2 _Pos;
        float _percent = 0.0f;

        yield return StartCoroutine(Coroutine.WaitForSecondsInPlay(Lib.Bal._keyInterval));

        while (GameManager.Instance._Player)
        {
            // A key has a 50% chance per accepted point while the timer is below 100, then 10%.
            if (GameManager.Instance._timer < 100)
            {
                _percent = 0.5f;
            }
            else
            {
                _percent = 0.1f;
            }

            _Pos = UnityEngine.Random.insideUnitCircle * 20.0f;

            if (!Physics2D.Raycast(_Pos, Vector2.up, 2.0f, Lib.Layer._wallLayer).collider)
            {
                if (!Physics2D.Raycast(_Pos, Vector2.down, 2.0f, Lib.Layer._wallLayer).collider)
                {
                    if (!Physics2D.Raycast(_Pos, Vector2.right, 2.0f, Lib.Layer._wallLayer).collider)
                    {
                        if (!Physics2D.Raycast(_Pos, Vector2.left, 2.0f, Lib.Layer._wallLayer).collider)
                        {
                            if (Vector2.Distance(_Pos, GameManager.Instance._Player.transform.position) > 10.0f)
                            {
                                if (UnityEngine.Random.value < _percent)
                                {
                                    // Index 2 of the coin prefab array is used as the key prefab.
                                    Instantiate(_CoinArray[2], _Pos, Quaternion.identity);
                                }

                                // The key interval also follows a failed roll, so each accepted
                                // point uses up one full interval.
                                yield return StartCoroutine(Coroutine.WaitForSecondsInPlay(Lib.Bal._keyInterval));
                            }
                        }
                    }
                }
            }

            yield return 0;
        }
    }

    // method
    private void CoinBalance(int level)
    {
        // The thresholds are the same for every level; only the coin weights change with level.
        _spawnAreaArray[0] = 60.0f;
        _spawnAreaArray[1] = 120.0f;
        _spawnAreaArray[2] = 180.0f;

        // Level 0 and 1 have their own tables; any other value, including a negative one, gets the
        // highest weights.
        if (level == 0)
        {
            _coinInfoArray[0] = new float[2];
            _coinInfoArray[0][0] = 6.0f;
            _coinInfoArray[0][1] = 0.0f;
            _coinInfoArray[1] = new float[2];
            _coinInfoArray[1][0] = 7.0f;
            _coinInfoArray[1][1] = 1.0f;
            _coinInfoArray[2] = new float[2];
            _coinInfoArray[2][0] = 8.0f;
            _coinInfoArray[2][1] = 1.0f;
            _coinInfoArray[3] = new float[2];
            _coinInfoArray[3][0] = 9.0f;
            _coinInfoArray[3][1] = 1.0f;
        }
        else if (level == 1)
        {
            _coinInfoArray[0] = new float[2];
            _coinInfoArray[0][0] = 7.0f;
            _coinInfoArray[0][1] = 0.0f;
            _coinInfoArray[1] = new float[2];
            _coinInfoArray[1][0] = 9.0f;
            _coinInfoArray[1][1] = 1.0f;
            _coinInfoArray[2] = new float[2];
            _coinInfoArray[2][0] = 10.0f;
            _coinInfoArray[2][1] = 2.0f;
            _coinInfoArray[3] = new float[2];
            _coinInfoArray[3][0] = 11.0f;
            _coinInfoArray[3][1] = 2.0f;
        }
        else
        {
            _coinInfoArray[0] = new float[2];
            _coinInfoArray[0][0] = 13.0f;
            _coinInfoArray[0][1] = 3.0f;
            _coinInfoArray[1] = new float[2];
            _coinInfoArray[1][0] = 15.0f;
            _coinInfoArray[1][1] = 4.0f;
            _coinInfoArray[2] = new float[2];
            _coinInfoArray[2][0] = 16.0f;
            _coinInfoArray[2][1] = 5.0f;
            _coinInfoArray[3] = new float[2];
            _coinInfoArray[3][0] = 17.0f;
            _coinInfoArray[3][1] = 6.0f;
        }
    }
}
