/*
 * Base for tutorial missions. Subclasses set the text numbers and conditions, call BaseStart to
 * open counting and BaseEnd to stop all spawning, and override only the counter hooks they need;
 * the others do nothing.
 */
using UnityEngine;

public class TutorialMission
{
    protected int _explanationTextNo;
    protected int _descriptionTextNo;

    protected int _cntCond;
    protected float _timeCond;

    public TutorialMission()
    {

    }

    protected void BaseStart()
    {
        TutorialManager.Instance._MissionManager.StartMission();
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
    public virtual void EnemyCnt()
    {
    }
    public virtual void EventCnt()
    {
    }
    public virtual void SkillCnt()
    {
    }
    public virtual void ItemCnt()
    {
    }
}
