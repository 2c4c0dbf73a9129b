using UnityEngine;

[System.Serializable]
public class Achievement
{
	public bool _isUploaded;

	/// <summary>
	/// Index 7 holds the status: 0 not done, 1 done, 2 left unchanged by the check.
	/// </summary>
	public int[] _achievementInfoArray = new int[8]; // 0: 목표번호, 1: 업적타입, 2: 업적값, 3: 브릭, 4: 파워업, 5: 캐릭터, 6: 시도횟수, 7: 상태코드

	public void CheckAchievement()
	{
		if (_achievementInfoArray[(int)Lib.Enum.AchievementInfo.State] != (int)Lib.Enum.AchievementState.Got) // 완료 전
		{
			// Progress is the distance between the start count at index 6 and the current count;
			// it is done once that reaches the target at index 2, e.g. 3 to 10 with target 5 is
			// done.
			if (Mathf.Abs(_achievementInfoArray[6] - Util.Achievements.TypeStatus(_achievementInfoArray[1], false)) < _achievementInfoArray[2]) // 완료되지 않음
			{
				_achievementInfoArray[(int)Lib.Enum.AchievementInfo.State] = 0;
			}
			else // 완료 됨
			{
				_achievementInfoArray[(int)Lib.Enum.AchievementInfo.State] = (int)Lib.Enum.AchievementState.Done;
			}
		}
	}
}
