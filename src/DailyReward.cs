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

/// <summary>
/// Holds the reward types a price can be paid in: 0 coin (gold) and 12 brick.
/// </summary>
public class Attendance
{
    public enum RewardTypeEnum
    {
        Gold = 0,
        Brick = 12
    }
}
