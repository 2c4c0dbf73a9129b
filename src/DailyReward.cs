using System.Collections.Generic;
using UnityEngine;

public class DailyReward : MonoBehaviour
{
	private List<Reward> _bonusArray;

    /// <summary>
    /// A pair of reward type and amount, the same pair ServerProductID returns.
    /// </summary>
    private class Reward
    {
        public int _rewardType;
        public int _rewardAmount;

        public Reward(int rewardType, int rewardAmount)
        {
            _rewardType = rewardType;
            _rewardAmount = rewardAmount;
        }
    }

}
