using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Present
{
	/// <summary>
	/// Five fields in fixed order; readers depend on these index positions.
	/// </summary>
	public int[] _presentInfoArray = new int[5]; // 0: PlayerId, 1: presentType, 2: PresentNo, 3: TreasureType, 4: TreasureNo

	public Dictionary<string, string> _TextId = new Dictionary<string, string>(); // 메시지 불가로 임시 사용
}
