/*
 * Base class for challenge missions: the constructor reads one random variant of a mission from
 * the mission XML data, subclasses use BaseStart and BaseEnd to start and stop the spawners, and
 * they override the empty counting hooks.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;
using Util;

public class Mission
{
    protected int _monIndex = 0;
    protected int _cntCond = 0;
    protected float _timeCond = 0f;
    protected int _genCnt = 0;
    protected float _genRate = 0f;
    protected float _monSpd = 0f;
    
    public Mission(int missionLevel, int missionType)
    {
        // The mission number combines level and type, so level 3, type 2 gives 70302; the variant
        // key is drawn from 0 up to one less than the number of matching nodes.
        int _missionNo = 70000 + missionLevel * 100 + missionType;
        int _keyNo = Random.Range(0, Other.NodeCnt(DataManager.MissionNodeList, "MISSIONNO", _missionNo));

        XmlNode _missionNode = Other.FindNode(DataManager.MissionNodeList, "MISSIONNO", _missionNo, "KEYNO", _keyNo);

        _monIndex = int.Parse(Other.FindText(_missionNode, "MONINDEX"));
        _cntCond = int.Parse(Other.FindText(_missionNode, "CNTCOND"));
        _timeCond = float.Parse(Other.FindText(_missionNode, "TIMECOND"), CultureInfo.InvariantCulture);
        _genCnt = int.Parse(Other.FindText(_missionNode, "GENCNT"));
        _genRate = float.Parse(Other.FindText(_missionNode, "GENRATE"), CultureInfo.InvariantCulture);
        _monSpd = float.Parse(Other.FindText(_missionNode, "MONSPD"), CultureInfo.InvariantCulture);
    }

    protected void BaseStart(bool isEnemy, bool isItem, bool isEvent)
    {
        ChallengeManager_Mission.EnemySpeed = _monSpd;
        ChallengeManager.Instance._MissionManager.StartMission();

        // Each flag starts one spawner, while BaseEnd stops all three whichever were started.
        if (isEnemy)
        {
            GameManager.Instance._EnemyManager.ChallengeStartEnemySpawn(_genRate,_genCnt);
        }
        if (isItem)
        {
            GameManager.Instance._ItemManager.ChallengeStartItemSpawn();
        }
        if (isEvent)
        {
            GameManager.Instance._EventManager.ChallengeStartEventSpawn();
        }
    }

    protected void BaseEnd()
    {
        GameManager.Instance._EnemyManager.StopEnemySpawn();
        GameManager.Instance._ItemManager.StopItemSpawn();
        GameManager.Instance._EventManager.StopEventSpawn();
    }

    public virtual void StartMission()
    {

    }

    public virtual void EnemyCnt(string enemyName, bool isMut)
    {

    }

    public virtual void ItemCnt(string itemName)
    {
 
    } 

    public virtual void EventCnt(string eventName)
    {

    }

    public void InstantiateNeededEnemy()
    {
        // _monIndex 0 asks for a plain first spawn of _cntCond enemies. Otherwise the last digit
        // minus one is the enemy index, and values above 10 pass true. For example, 13 gives index
        // 2 with true, and 4 gives index 3 with false.
        if (_monIndex == 0)
        {
            GameManager.Instance._EnemyManager.ChallengeFirstSpawn(_cntCond);
        }
        else
        {
            int index = _monIndex % 10 - 1;
            if (_monIndex > 10)
            {
                GameManager.Instance._EnemyManager.ChallengeConditionSpawn(index, true, _cntCond);
            }
            else
            {
                GameManager.Instance._EnemyManager.ChallengeConditionSpawn(index, false, _cntCond);
            }
        }
   }

    public void IntantiateDocument()
    {
        GameManager.Instance._ItemManager.ChallengeDocumentSpawn();
    }
}
