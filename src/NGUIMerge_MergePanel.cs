using CodeStage.AntiCheat.Detectors;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Previews a merge from the cards held by MergeManager's select panel: expected name, up to four
/// skills, success rate and cost.
/// </summary>
public class NGUIMerge_MergePanel : MonoBehaviour
{
	/// <summary>
	/// 승급률
	/// </summary>
	public ObscuredInt _mergePercent;
	/// <summary>
	/// 승급 비용
	/// </summary>
	public int _mergeCost;
	/// <summary>
	/// 정보 영역 화면 컨트롤
	/// </summary>
	private NGUIMerge_InfoArea _InfoArea;
	/// <summary>
	/// 승급률 표기용 내부 변수
	/// </summary>
	int _innerMergePercent;
	/// <summary>
	/// 승급률 숫자 라벨
	/// </summary>
	private UILabel _PercentLabel;
	/// <summary>
	/// 예상 승급 이름 라벨
	/// </summary>
	private NGUILabel_Localization _MainNameLabel, _SubNameLabel;
	/// <summary>
	/// 예상 승급 스킬 스프라이트
	/// </summary>
	private UISprite[] _SkillSpriteArray = new UISprite[4];
	/// <summary>
	/// 예상 승급 스킬 라벨
	/// </summary>
	private NGUILabel_Localization[] _SkillLabelArray = new NGUILabel_Localization[4];
	/// <summary>
	/// 예상 승급 스킬 저장용 배열
	/// </summary>
	int[] _estimatedSkillArray = new int[4];
	/// <summary>
	/// 예상 승급 스킬 밑에 설명 라벨
	/// </summary>
	private NGUILabel_Localization _InfoLabel;
	
	private void Awake()
	{
		//정보 컨트롤 생성
		_InfoArea = transform.Find("infoArea_Container").GetComponent<NGUIMerge_InfoArea>();
		//Percent Label
		_PercentLabel = transform.Find("mergeInfo_Container/percent_Container/percentCnt_Label").GetComponent<UILabel>();
		//Name Label
		_MainNameLabel = transform.Find("mergeInfo_Container/name_Container/mainName_Label").GetComponent<NGUILabel_Localization>();
		_SubNameLabel = transform.Find("mergeInfo_Container/name_Container/subName_Label").GetComponent<NGUILabel_Localization>();
		//Skill Icons
		for (int i = 0; i < _SkillSpriteArray.Length; i++)
		{
			_SkillSpriteArray[i] = transform.Find("mergeInfo_Container/skills_Container/skill" + i + "_Sprite").GetComponent<UISprite>();
		}
		//Skill Labels
		for (int i = 0; i < _SkillLabelArray.Length; i++)
		{
			_SkillLabelArray[i] = transform.Find("mergeInfo_Container/skills_Container/skillLabels_Container/skill" + i + "_Label").GetComponent<NGUILabel_Localization>();
		}
		//Info Text
		_InfoLabel = transform.Find("mergeInfo_Container/skills_Container/skillLabels_Container/info_Label").GetComponent<NGUILabel_Localization>();
	}
	
	private void Start()
	{
		//Percent 표시 코루틴 시작
		StartCoroutine(ShowPercent());
		//승급 정보 보여주기
		ShowResult();
	}
	
	private IEnumerator ShowPercent()
	{
		// Built once and reused, so the coroutine sleeps until the target rate differs from the
		// shown one.
		WaitUntil WaitDif = new WaitUntil(() => _innerMergePercent != _mergePercent);
		while (true)
		{
			// Steps the shown number one unit per frame toward the target, counting up or down.
			// For example, going from 40 to 90 takes 50 frames.
			while (_innerMergePercent < _mergePercent)
			{
				_innerMergePercent++;
				_innerMergePercent = Mathf.Clamp(_innerMergePercent, 0, 100);
				_PercentLabel.text = _innerMergePercent.ToString();
				yield return 0;
			}
			while (_innerMergePercent > _mergePercent)
			{
				_innerMergePercent--;
				_innerMergePercent = Mathf.Clamp(_innerMergePercent, 0, 100);
				_PercentLabel.text = _innerMergePercent.ToString();
				yield return 0;
			}
			//목표 숫자에 도달했다면 다음 숫자를 받아올 때까지 대기
			yield return WaitDif;
		}
	}
	
	public void ShowResult()
	{
		//이름 알려주기
		EstimatedName();
		//스킬 표시하기
		EstimatedSkill();
		//승급율 계산하기
		CalculatePercent();
		//승급 비용 계산하기
		CalculateCost();
	}

	/// <summary>
	/// Rate is rebuilt from zero on every call. Main and sub each add 20, or 50 at level 5; each
	/// material adds 20, or 50 at level 5. For example, level-5 main, level-5 sub and one level-5
	/// material give 150, which is clamped to 100.
	/// </summary>
	private void CalculatePercent()
	{
		_mergePercent = 0;

		//승급 할 수 있다면 재료 값에 따라 승급률 계산
		if (MergeManager.Instance._SelectPanel._Father != null)
		{	
			//Father가 하이퍼 등급이면 값 50
			if (MergeManager.Instance._SelectPanel._Father._cardInfoDictionary["level"] == 9)
			{
				_mergePercent+=50;
			}

			//Father가 5등급이면 값 50
			if (MergeManager.Instance._SelectPanel._Father._cardInfoDictionary["level"] == 5)
			{
				_mergePercent+=50;
			}
			//아니면 등급만 일치
			else
			{
				_mergePercent+=20;
			}
		}

		if (MergeManager.Instance._SelectPanel._Mother != null)
		{	
			if (MergeManager.Instance._SelectPanel._Mother._cardInfoDictionary["level"] == 9)
			{
				_mergePercent += 50;
			}
			
			if (MergeManager.Instance._SelectPanel._Mother._cardInfoDictionary["level"] == 5)
			{
				_mergePercent+=50;
			}
			else
			{
				_mergePercent+=20;
			}
		}

		//재료 갯수 따라서 50, 20 값 추가 등록
		foreach(Card Material in MergeManager.Instance._SelectPanel._MaterialCardArray)
		{
			if (Material != null)
			{
				if (Material._cardInfoDictionary["level"] == 5)
				{
					_mergePercent+=50;
				}
				else
				{
					_mergePercent+=20;
				}
			}
		}
		
		//값 범위 설정
		_mergePercent = Mathf.Clamp(_mergePercent, 0, 100);
	}
	
	/// <summary>
	/// The main name comes from the main card's "name" and the sub name from the sub card's
	/// "subName". A level-5 main card then overwrites the sub name with its own subName.
	/// </summary>
	private void EstimatedName()
	{
		//이름 알려주기
		//대표
		if (MergeManager.Instance._SelectPanel._Father != null)
		{
			_MainNameLabel.SetTextNo(MergeManager.Instance._SelectPanel._Father._cardInfoDictionary["name"]);
		}
		else
		{
			_MainNameLabel.EmptyText();
		}
		//부수
		if (MergeManager.Instance._SelectPanel._Mother != null)
		{
			_SubNameLabel.SetTextNo(MergeManager.Instance._SelectPanel._Mother._cardInfoDictionary["subName"]);
		}
		else
		{
			_SubNameLabel.EmptyText();
		}
		//우선순위
		if (MergeManager.Instance._SelectPanel._Father != null)
		{
			if (MergeManager.Instance._SelectPanel._Father._cardInfoDictionary["level"] == 5)
			{
				_SubNameLabel.SetTextNo(MergeManager.Instance._SelectPanel._Father._cardInfoDictionary["subName"]);
			}
		}
	}
	
	/// <summary>
	/// Collects each card's two skills, normalised, into four slots. It skips zeros and values
	/// already stored, and a skill is dropped when all four slots are full.
	/// </summary>
	private void EstimatedSkill()
	{
		//예상 스킬 초기화
		for (int i = 0; i < _estimatedSkillArray.Length; i ++)
		{
			_estimatedSkillArray[i] = 0;
		}
		
		// Main card skills go in before sub card skills, so the main card's skills take the lower
		// slots.
		int Main, Sub;
		
		//기존 스킬 불러오기
		//하나의 카드가 올라있을 때
		if (MergeManager.Instance._SelectPanel._Father != null)
		{
			Main = MergeManager.Instance._SelectPanel._Father._skillNoArray[0];
			Main = Util.CardTools.ToNormalSkill(Main);
			Sub = MergeManager.Instance._SelectPanel._Father._skillNoArray[1];
			Sub = Util.CardTools.ToNormalSkill(Sub);
			if (Main != 0)
			{
				for (int i = 0; i < _estimatedSkillArray.Length; i++)
				{
					//이미 저장되어 있는 스킬이라면 정지
					if (_estimatedSkillArray[i] == Main)
					{
						break;
					}
					//중복 스킬이 아닐 경우
					if (_estimatedSkillArray[i] == 0)
					{
						_estimatedSkillArray[i] = Main;
						break;
					}
				}
			}
			if (Sub != 0)
			{
				for (int i = 0; i < _estimatedSkillArray.Length; i++)
				{
					//이미 저장되어 있는 스킬이라면 정지
					if (_estimatedSkillArray[i] == Sub)
					{
						break;
					}
					//중복 스킬이 아닐 경우
					if (_estimatedSkillArray[i] == 0)
					{
						_estimatedSkillArray[i] = Sub;
						break;
					}
				}
			}
		}
		
		//두개의 카드가 올라있을 때
		if (MergeManager.Instance._SelectPanel._Mother != null)
		{
			Main = MergeManager.Instance._SelectPanel._Mother._skillNoArray[0];
			Main = Util.CardTools.ToNormalSkill(Main);
			Sub = MergeManager.Instance._SelectPanel._Mother._skillNoArray[1];
			Sub = Util.CardTools.ToNormalSkill(Sub);
			if (Main != 0)
			{
				for (int i = 0; i < _estimatedSkillArray.Length; i++)
				{
					//이미 저장되어 있는 스킬이라면 정지
					if (_estimatedSkillArray[i] == Main)
					{
						break;
					}
					//중복 스킬이 아닐 경우
					if (_estimatedSkillArray[i] == 0)
					{
						_estimatedSkillArray[i] = Main;
						break;
					}
				}
			}
			if (Sub != 0)
			{
				for (int i = 0; i < _estimatedSkillArray.Length; i++)
				{
					//이미 저장되어 있는 스킬이라면 정지
					if (_estimatedSkillArray[i] == Sub)
					{
						break;
					}
					//중복 스킬이 아닐 경우
					if (_estimatedSkillArray[i] == 0)
					{
						_estimatedSkillArray[i] = Sub;
						break;
					}
				}
			}
		}

		for (int j = 0; j < _estimatedSkillArray.Length; j++)
		{
			//스킬의 아이콘 이름 설정
			_SkillSpriteArray[j].spriteName = _estimatedSkillArray[j].ToString();
			if (_estimatedSkillArray[j] != 0)
			{
				_SkillLabelArray[j].alpha = 1f;
				//스킬의 번호로 라벨 글자 설정
				_SkillLabelArray[j].SetTextNo(Util.CardTools.ToNormalSkill(_estimatedSkillArray[j]));
			}
			else
			{
				_SkillLabelArray[j].alpha = 0f;
				_SkillLabelArray[j].EmptyText();
			}
		}
		
		//예상 스킬 아래 정보 영역 등급 & 수치 표시
		_InfoArea.SetInfoArea();

		//승급 조합이 가능하다면 안내 문구 보여주기
		if (MergeManager.Instance._SelectPanel._Father != null && MergeManager.Instance._SelectPanel._Mother != null)
		{
			_InfoLabel.alpha = 1f;
		}
		else
		{
			_InfoLabel.alpha = 0.0f;
		}
	}


	/// <summary>
	/// Cost depends only on the main card's level. Levels 4 and 5 both cost 2500. Levels outside 1
	/// to 5 leave the previous cost unchanged.
	/// </summary>
	private void CalculateCost()
	{
		//승급 가능할 경우 계산
		if (MergeManager.Instance._SelectPanel._Father != null)
		{
			//승급 비용 계산
			if (MergeManager.Instance._SelectPanel._Father._cardInfoDictionary["level"] == 1)
			{
				_mergeCost = 20;
			}
			else if (MergeManager.Instance._SelectPanel._Father._cardInfoDictionary["level"] == 2)
			{
				_mergeCost = 100;
			}
			else if (MergeManager.Instance._SelectPanel._Father._cardInfoDictionary["level"] == 3)
			{
				_mergeCost = 500;
			}
			else if (MergeManager.Instance._SelectPanel._Father._cardInfoDictionary["level"] == 4)
			{
				_mergeCost = 2500;
			}
			else if (MergeManager.Instance._SelectPanel._Father._cardInfoDictionary["level"] == 5)
			{
				_mergeCost = 2500;
			}
		}
		else
		{
			_mergeCost = 0;
		}
	}
}
