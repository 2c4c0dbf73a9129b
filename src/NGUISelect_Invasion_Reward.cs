using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using static Lib.Enum;

public class NGUISelect_Invasion_Reward : MonoBehaviour
{
	private void Start()
	{
		// Only the Solravio backend requests the reward list here.
		if (DataManager.ServerDeveloper == ServerDeveloper.Solravio)
		{
			ServerManager_Solravio.Instance.GetRewardList();
		}
	}
}
