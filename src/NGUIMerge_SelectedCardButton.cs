using UnityEngine;

/// <summary>
/// A short tap removes the card. A hold longer than 0.5 s opens its details. A tap on an empty slot
/// shows a hint chosen by _cardIndex.
/// </summary>
public class NGUIMerge_SelectedCardButton : MonoBehaviour
{
	/// <summary>
	/// 게임 매니저에 어떤 카드인지 알려줄 인덱스
	/// </summary>
	public int _cardIndex;
	/// <summary>
	/// 설명창이 나올 위치
	/// </summary>
	public Vector2 _DescriptionPos;
	private NGUI_Card _NGUICard;
	private float _time;
	
	void Awake()
	{
		_NGUICard = GetComponent<NGUI_Card>();
	}
	
	void OnPress(bool isPress)
	{
		if (isPress)
		{
			// Press time is stored so the release can tell a long hold from a tap.
			_time = Time.time;
		}
		else
		{
			//카드가 올라가 있다면
			if (_NGUICard.Card != null)
			{
				//0.5초 이상 누르고 있었다면 설명창 부르기
				if (Time.time - _time > 0.5f)
				{
					//하이퍼 카드라면 다르게
					if (_NGUICard.Card._cardInfoDictionary["level"] == 9)
					{
						NGUIPopUp_SkillDescription _PopUp = Util.OtherNGUI.SkillDescription(GameObject.Find("popUp_Panel"));
						_PopUp.SetSuperSkill();
					}
					else
					{
						//카드가 있는 버튼일 경우 카드 정보 설명창 부르기
						Util.OtherNGUI.CardInfoPopUp(GameObject.Find("popUp_Panel"), _NGUICard.Card);
					}
				}
				//짧게 누르고 있었다면 카드 삭제하기
				else
				{
					MergeManager.Instance.SelectCardButton(_NGUICard.Card);
				}
			}
			else
			{
				//없는 버튼이라면 안내문 보여주기
				NGUIPopUp_Description _SelectCardBox = Util.OtherNGUI.Description(GameObject.Find("popUp_Panel"), true);
				if (_cardIndex == 0)
				{
					_SelectCardBox.SetText(50009);
				}
				else
				{
					_SelectCardBox.SetText(50010);
				}
				_SelectCardBox.SetPosition(_DescriptionPos);
			}
		}
	}
}
