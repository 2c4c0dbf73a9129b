using UnityEngine;

/// <summary>
/// Holds the main card (_Father), the sub card (_Mother) and three material slots, and keeps each
/// in step with its on-screen NGUI_Card.
/// </summary>
public class NGUIMerge_SelectPanel : MonoBehaviour
{
	/// <summary>
	/// 드래그 중인걸 표시해줄 대표님 & 부수님 & 재료 카드 위치 표시 부모 변수
	/// </summary>
	public Card _Father, _Mother;
	public Card[] _MaterialCardArray;
	/// <summary>
	/// 위에 있는 카드들 그림 보여줄 친구들
	/// </summary>
	private NGUI_Card _NGUIFather, _NGUIMother;
	private NGUI_Card[] _NGUIMaterialCardArray;
	
	void Awake()
	{
		//위에껀 그림 보여주기
		_NGUIFather = transform.Find("mergeCards_Container/selectedCard1_Button").GetComponent<NGUI_Card>();
		_NGUIMother = transform.Find("mergeCards_Container/selectedCard2_Button").GetComponent<NGUI_Card>();
		
		//재료 카드
		Transform Container = transform.Find("materialCards_Container");
		// The number of material views comes from the container's children, while the card array
		// is fixed at 3. The container needs at least 3 children, or the indexing below goes out
		// of range.
		_NGUIMaterialCardArray = new NGUI_Card[Container.childCount];
		for (int i = 0; i < Container.childCount; i++)
		{
			_NGUIMaterialCardArray[i] = Container.GetChild(i).GetComponent<NGUI_Card>();
		}
		
		//관련 변수 초기화
		_Father = null;
		_Mother = null;
		_MaterialCardArray = new Card[3];
	}
	
	void Start()
	{
		//위에껀 아무것도 안 보여주게
		_NGUIFather.Card = null;
		_NGUIMother.Card = null;
		//아래껀 아무것도 안 보여주게
		foreach (NGUI_Card _FlatCard in _NGUIMaterialCardArray)
		{
			_FlatCard.FlatCard = null;
		}
	}
	
	/// <summary>
	/// Placement rules: any card already placed is ignored, and a level-9 card needs a main card
	/// first. Sub and material cards must match the main card's level. At level 1 the first skill
	/// must differ between main and sub. A level-5 main card accepts a level-9 card as sub.
	/// </summary>
	public void AssociateCard(Card card)
	{
		//승급 선택 카드에 추가 등록
		//이미 선택 되어 있는 카드라면 넘기기
		if ((_Father != null && card == _Father) || (_Mother != null && card == _Mother))
		{
			return;
		}
		//이미 재료로 선택 되어 있는 카드라면 넘기기
		foreach (Card material in _MaterialCardArray)
		{
			//같을 경우
			if (card == material)
			{
				return;
			}
		}

		//하이퍼일 경우
		if (card._cardInfoDictionary["level"] == 9)
		{
			//1장도 선택 되어 있지 않다면
			if (_Father == null)
			{
				return;
			}
		}
		//대표가 선택 되어 있지 않다면
		if (_Father == null)
		{
			//부수도 없다면
			if (_Mother == null)
			{
				_Father = card;
				//드래그 포지션 위치에 그림 자리 추가
				_NGUIFather.Card = card;
			}
			else
			{
				if (card._cardInfoDictionary["level"] == _Mother._cardInfoDictionary["level"])
				{
					//부수까지의 등급이 1등급일 경우 스킬이 다를 때만
					if (_Mother._cardInfoDictionary["level"] == 1 && card._skillNoArray[0] != _Mother._skillNoArray[0] || _Mother._cardInfoDictionary["level"] > 1)
					{
						_Father = card;
						_NGUIFather.Card = card;
					}
				}
			}
		}
		//대표가 홀드 중이라면
		else
		{
			//등급 체크
			if (card._cardInfoDictionary["level"] == _Father._cardInfoDictionary["level"])
			{
				//부수가 없다면
				if (_Mother == null)
				{
					//대표가 1등급일 경우 스킬이 다를 때만
					if (_Father._cardInfoDictionary["level"] == 1 && card._skillNoArray[0] != _Father._skillNoArray[0] || _Father._cardInfoDictionary["level"] > 1)
					{
						_Mother = card;
						_NGUIMother.Card = card;
					}
				}
				//부수가 있었다면
				else
				{
					//재료로 등록하기
					for (int i = 0; i < _MaterialCardArray.Length; i++)
					{
						// Fills the first empty material slot. When all three are taken, the card
						// is ignored.
						if (_MaterialCardArray[i] == null)
						{
							_MaterialCardArray[i] = card;
							_NGUIMaterialCardArray[i].FlatCard = card;
							break;
						}
					}
				}
			}
			//대표가 5등급, 드롭된 카드가 9등급일 경우 본인과 동일 등급이 아니어도 부수 자리에 올릴 수 있도록 처리
			else if (_Father._cardInfoDictionary["level"] == 5
				&& card._cardInfoDictionary["level"] == 9
				&& _Mother == null)
			{
				_Mother = card;
				_NGUIMother.Card = card;
			}
		}
		return;
	}

	/// <summary>
	/// Removing the main card also drops a level-9 sub card, since that sub is only allowed with a
	/// main card. Removing the last of main and sub clears the materials.
	/// </summary>
	public void DissociateCard(Card card)
	{
		//대표일 경우
		if (_Father == card)
		{
			_Father = null;
			//대표가 그림도 없어지게
			_NGUIFather.Card = null;

			//부수 캐릭이 하이퍼 등급 인지 체크
			//하이퍼 등급이라면 승급 불가능해야 하니까 부수도 삭제
			if (_Mother != null)
			{
				if (_Mother._cardInfoDictionary["level"] == 9)
				{
					_Mother = null;
					_NGUIMother.Card = null;
				}
			}
		}
		//부수일 경우
		else if (_Mother == card)
		{
			_Mother = null;
			//부수도 그림이 없어지게
			_NGUIMother.Card = null;
		}
		//재료일  경우 차례로 땡겨준 다음 비우기
		else
		{
			for (int i = 0; i < _MaterialCardArray.Length; i++)
			{
				if (_MaterialCardArray[i] == card)
				{
					CleanMaterialArray(i);
					break;
				}
			}
		}
		
		if (_Father == null && _Mother == null)
		{
			EmptyMaterialArray();
		}
	}
	

	/// <summary>
	/// Shifts later materials down one slot and empties the last one, so filled slots stay
	/// contiguous from index 0.
	/// </summary>
	private void CleanMaterialArray(int i_emptyIndex)
	{
		//인덱스부터 하나씩 땡겨주기
		for (int i = i_emptyIndex; i < _MaterialCardArray.Length - 1; i++)
		{
			_MaterialCardArray[i] = _MaterialCardArray[i + 1];
			_NGUIMaterialCardArray[i].FlatCard = _NGUIMaterialCardArray[i + 1].FlatCard;
		}
		//마지막 칸은 비워주기
		_MaterialCardArray[_MaterialCardArray.Length - 1] = null;
		_NGUIMaterialCardArray[_MaterialCardArray.Length - 1].FlatCard = null;
	}

	public void EmptyAllCards()
	{
		_Father = null;
		_NGUIFather.Card = null;
		_Mother = null;
		_NGUIMother.Card = null;

		//재료
		for (int i = 0; i < _MaterialCardArray.Length; i++)
		{
			_MaterialCardArray[i] = null;
			_NGUIMaterialCardArray[i].FlatCard = null;
		}
	}

	/// <summary>
	/// 재료 칸 전부 비우기
	/// </summary>
	private void EmptyMaterialArray()
	{
		//재료
		for (int i = 0; i < _MaterialCardArray.Length; i++)
		{
			_MaterialCardArray[i] = null;
			_NGUIMaterialCardArray[i].FlatCard = null;
		}
	}
}
