using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Facebook.Unity;

/// <summary>
/// Lists unclaimed saved presents and heart requests from the social network in one grid, and
/// claims them with a daily cap of 10 requests.
/// </summary>
public class NGUIStore_MailBox : MonoBehaviour
{
	/// <summary>
	/// 선물 정보 배열에서 받았는지 여부(0 또는 1) 위치
	/// </summary>
	private const int _claimedFlagIndex = 3;
	/// <summary>
	/// 선물 정보 배열에서 보상 번호 위치
	/// </summary>
	private const int _rewardTypeIndex = 1;
	/// <summary>
	/// 선물 정보 배열에서 보상 수량 위치
	/// </summary>
	private const int _rewardAmountIndex = 2;
	/// <summary>
	/// 로딩바 컨트롤
	/// </summary>
	public NGUILoad_LoadingWidget _LoadingWidget;
	/// <summary>
	/// 현재 화면에 존재하는 상태인가?
	/// </summary>
	bool _isActive;
	/// <summary>
	/// 다른 컴포넌트 변수
	/// </summary>
	UIWidget _Widget;
	Collider _Collider;
	/// <summary>
	/// 우편함 그리드
	/// </summary>
	UIGrid _Grid;
	/// <summary>
	/// 우편함 프리팹
	/// </summary>
	GameObject _NGUIMailPrefab;
	/// <summary>
	/// 우편함 위치 조정 저장용
	/// </summary>
	private Vector2 _InstantiatePos = Vector2.zero;
	/// <summary>
	/// 선물 정보 컨트롤 목록
	/// </summary>
	List<NGUIStore_Mail_Present> _PresentList = new List<NGUIStore_Mail_Present>();
	/// <summary>
	/// 페이스북 요청 정보 컨트롤 목록
	/// </summary>
	List<NGUIStore_Mail_Facebook> _RequestList = new List<NGUIStore_Mail_Facebook>();

	void Awake()
	{
		//다른 컴포넌트 변수 설정
		_Widget = GetComponent<UIWidget>();
		_Collider = GetComponent<Collider>();
		//그리드
		_Grid = transform.Find("mailBox_Container/mailBox_Container/mailBox_ScrollView/mailBox_Grid").GetComponent<UIGrid>();
		//받은 선물 프리팹
		_NGUIMailPrefab = Resources.Load<GameObject>("Prefabs/NGUI/store_Mail");
	}

	void Start ()
	{
		// Start runs after Awake, so the loading widget is looked up once the scene objects exist.
		_LoadingWidget = Util.OtherNGUI.LoadingBar(GameObject.Find("loading_Panel"));
		_LoadingWidget._targetObject = gameObject;
		//알파값 조정
		_Widget.alpha = 0.0f;

		//페이스북 초대장 요청 가능 횟수 확인
		UpdateFacebookRequestCount();
		//페이스북 초대장 컨트롤 불러오기
		UpdateFacebookRequests();
		//선물 컨트롤 불러오기
		UpdatePresent();

		//그리드 초기 정렬
		_Grid.Reposition();
		//알파값 조정
		StartCoroutine(FadeEffect(true));
	}

	/// <summary>
	/// 선물 어느정도 받았으면 새로고침 시키기용
	/// </summary>
	public void UpdatePresent()
	{
		StartCoroutine(InstantiatePresents());
	}

	/// <summary>
	/// Only presents whose taken-date entry is 0 get a row. It yields one frame per entry to spread
	/// the instantiation out.
	/// </summary>
	private IEnumerator InstantiatePresents()
	{
		//보관함에 받지 않은 선물이 있다면
		if (DataManager.SavedPresentList.Count > 0)
		{
			for(int i = 0; i < DataManager.SavedPresentList.Count; i++)
			{
				//아직 받지 않은 선물이라면
				if (DataManager.SavedPresentList[i]._presentInfoArray[_claimedFlagIndex] == 0)
				{
					//우편함 선물 프리팹 넣어주고 그 위치 조정해주기
					GameObject PresentObject = NGUITools.AddChild(_Grid.gameObject, _NGUIMailPrefab);
					PresentObject.transform.localPosition = _InstantiatePos;
					//컨트롤러도 넣어주고 정보 보여주기
					NGUIStore_Mail_Present _NGUIMailPresent = PresentObject.AddComponent<NGUIStore_Mail_Present>();
					_NGUIMailPresent.ShowPresentInfo(DataManager.SavedPresentList[i]);
					//리스트에 넣어주고
					_PresentList.Add(_NGUIMailPresent);
					//다음 Prefab이 들어갈 위치 조정해주기
					_InstantiatePos.y -= 92f;
				}
				yield return 0;
			}
		}
		_Grid.Reposition();
		yield break;
	}


	/// <summary>
	/// A missing key is stored as DateTime.MinValue, so the first check always resets the count.
	/// The count resets when the saved date is before today's date in UTC.
	/// </summary>
	private void UpdateFacebookRequestCount()
	{
		//검색어가 없을 경우 첨부터 하루 지나지 않았다는 의미로 추가
		if (!DataManager.SavedTimeTrack._TimeDictionary.ContainsKey("facebookRequestCnt"))
		{
			DataManager.SavedTimeTrack._TimeDictionary.Add("facebookRequestCnt", DateTime.MinValue);
		}
		//마지막 로그인 뽑은 날과 비교
		if (DataManager.SavedTimeTrack._TimeDictionary["facebookRequestCnt"].Date < DataManager.UtcDateTimeNow.Date)
		{
			ObscuredPrefs.SetInt("FacebookRequestCount", 0);
			DataManager.SavedTimeTrack._TimeDictionary["facebookRequestCnt"] = DataManager.UtcDateTimeNow;
			DataManager.SaveTimeTrack(name);
		}
	}
	
	public void UpdateFacebookRequests()
	{
		StartCoroutine(InstantiateFacebookRequests());
	}

	private IEnumerator InstantiateFacebookRequests()
	{
		if (FB.IsLoggedIn)
		{
			//페이스북 초대장 불러오기
			FacebookUnityPlugin.GetRequestList();
			// Waits for the plugin to finish fetching before reading its list.
			yield return new WaitWhile(() => FacebookUnityPlugin._isRequestingList);
			StartCoroutine(InstantiateFacebookRequests(FacebookUnityPlugin._requestList));
		}
		yield break;
	}
	
	/// <summary>
	/// Only "heart_give" requests are shown, one per sender. Later requests from the same sender
	/// are deleted, one at a time.
	/// </summary>
	private IEnumerator InstantiateFacebookRequests(List<object> requestList)
	{
		//상대 id로 체크할 리스트
		List<string> _userList = new List<string>();
		//초대장이 있다면
		for(int i = 0; i < requestList.Count; i++)
		{
			//요청 정보 뽑아내기
			Dictionary<string, object> _requestInfo = (Dictionary<string, object>)requestList[i];
			//친구 정보 뽑아내기
			Dictionary<string, object> _userInfo = (Dictionary<string, object>)_requestInfo["from"];
			string _userID = _userInfo["id"].ToString();
			//하트 요청이라면
			if (_requestInfo["data"].ToString() == "heart_give")
			{
				//이미 리스트에 있다면
				if (_userList.Contains(_userID))
				{
					//이제 지우기
					FacebookUnityPlugin.DeleteRequest(_requestInfo["id"].ToString());
					yield return new WaitWhile(() => FacebookUnityPlugin._isDeletingRequest);
				}
				else
				{
					//없었다면 리스트에 넣어주기
					_userList.Add(_userID);
					
					//우편함 요청 프리팹 넣어주고 그 위치 조정해주기
					GameObject RequestObject = NGUITools.AddChild(_Grid.gameObject, _NGUIMailPrefab);
					RequestObject.transform.localPosition = _InstantiatePos;
					//컨트롤러도 넣어주고 정보 보여주기
					NGUIStore_Mail_Facebook _MailFacebook = RequestObject.AddComponent<NGUIStore_Mail_Facebook>();
					_MailFacebook.SetRequestInfo(_requestInfo);
					//리스트에 넣어주고
					_RequestList.Add(_MailFacebook);
					//다음 Prefab이 들어갈 위치 조정해주기
					_InstantiatePos.y -= 92f;
				}
			}
			yield return 0;
		}
		_Grid.Reposition();
		yield break;
	}

	/// <summary>
	/// Present 지우기
	/// </summary>
	/// <param name="_Present"></param>
	public void RemovePresent(NGUIStore_Mail_Present _Present)
	{
		// Rows are deactivated rather than destroyed. The lists keep them, and activeInHierarchy
		// marks what is still claimable.
		_Present.gameObject.SetActive(false);
		//그리드 재정렬
		_Grid.Reposition();
		//우편함 버튼 체크
		GameObject.Find("mail_Button").GetComponent<NGUIStore_MailButton>().CheckMail();
	}

	/// <summary>
	/// Request 지우기
	/// </summary>
	/// <param name="_Request"></param>
	public void RemoveRequest(NGUIStore_Mail_Facebook _Request)
	{
		_Request.gameObject.SetActive(false);
		//그리드 재정렬
		_Grid.Reposition();
		//우편함 버튼 체크
		GameObject.Find("mail_Button").GetComponent<NGUIStore_MailButton>().CheckMail();
	}


	/// <summary>
	/// Get All을 눌렀을 때
	/// </summary>
	public void GetAllButton()
	{
		// Starts GetAll only if at least one request or present row is still active.
		bool _isSourceAvailable = false;
		//받을 수 있는 Facebook Request가 있다면
		if (!_isSourceAvailable)
		{
			for (int i = 0; i < _RequestList.Count; i++)
			{
				if(_RequestList[i].gameObject.activeInHierarchy)
				{
					_isSourceAvailable = true;
					break;
				}
			}
		}
		//받을 수 있는 Present 리스트가 있다면
		if (!_isSourceAvailable)
		{
			for (int i = 0; i < _PresentList.Count; i++)
			{
				if(_PresentList[i].gameObject.activeInHierarchy)
				{
					_isSourceAvailable = true;
					break;
				}
			}
		}
		//받을 수 있는 컨트롤이 있다면 수행
		if (_isSourceAvailable)
		{
			StartCoroutine(GetAll());
		}
	}
	
	/// <summary>
	/// Claims requests first, up to 10 per day, then presents. Rewards are totalled by reward
	/// number; key 10 counts the hearts claimed.
	/// </summary>
	private IEnumerator GetAll()
	{
		_LoadingWidget._isActive = true;

		//표기 리스트
		Dictionary<int, int> _rewardDictionary = new Dictionary<int, int>();
		//요청 중인가?
		bool _isRequesting = false;
		//Facebook Request가 있는가?
		bool _isFacebookReward = false;
		//몇 번이나 요청했는지 확인
		int _facebookRequestCnt = ObscuredPrefs.GetInt("FacebookRequestCount");
		
		// One delete request at a time: each loop waits until its callback clears _isRequesting.
		WaitWhile WaitFacebook = new WaitWhile(() => _isRequesting);
		
		//요청 리스트 확인
		for (int i = 0; i < _RequestList.Count; i++)
		{
			//하루에 10번 미만으로 요청했고 컨트롤이 있다면
			if (_facebookRequestCnt < Lib.Bal._facebookRequestLimit
				&& _RequestList[i].gameObject.activeInHierarchy)
			{
				_isRequesting = true;
				//이제 지우기
				FB.API(_RequestList[i]._requestID, HttpMethod.DELETE, (IGraphResult result) =>
				       {
					//Request Delete 에러가 있었다면
					if (!string.IsNullOrEmpty(result.Error))
					{
						Debug.Log(result.Error);
					}
					//취소한 상태였다면
					else if (result.Cancelled)
					{
						Debug.Log("DeleteRequest Cancelled");
					}
					//이제 보상 지급하기
					else
					{
						if(!_rewardDictionary.ContainsKey(10))
						{
							_rewardDictionary.Add(10, 0);
						}
						_rewardDictionary[10]++;
						_facebookRequestCnt++;
						_isFacebookReward = true;
						// The callback uses this loop's i. That holds only because the loop waits
						// for the callback before moving on.
						_RequestList[i].gameObject.SetActive(false);
					}
					_isRequesting = false;
				}, null);
				//종료까지 대기
				yield return WaitFacebook;
			}
		}
		

		//보관함 리스트 확인
		for (int i = 0; i < _PresentList.Count; i++)
		{
			//컨트롤이 있다면 수행
			if (_PresentList[i].gameObject.activeInHierarchy)
			{
				//컨트롤러의 변수 받아오기
				Present _Present = _PresentList[i]._Present;
				//아직 받지 않은 선물일 경우
				if (_Present._presentInfoArray[_claimedFlagIndex] == 0)
				{
					//선물 받아주기
					//선물에 따른 선물 표시기능과 데이터베이스에 반영 등
					Util.Presents.GetPresent(_Present);
					//바로 저장하기
					DataManager.SavePresentList(name);

					//숫자 저장하기
					if(!_rewardDictionary.ContainsKey(_Present._presentInfoArray[_rewardTypeIndex]))
					{
						_rewardDictionary.Add(_Present._presentInfoArray[_rewardTypeIndex], 0);
					}
					_rewardDictionary[_Present._presentInfoArray[_rewardTypeIndex]] += _Present._presentInfoArray[_rewardAmountIndex];
					
					//컨트롤 사라지게 하기
					_PresentList[i].gameObject.SetActive(false);
				}
			}
			//반복문 돌아갈 때마다 기다렸다가 실행
			yield return 0;
		}
		//그리드 재정렬
		_Grid.Reposition();

		_LoadingWidget._isActive = false;

		//Reward 숫자가 하나라도 있으면 팝업 띄워주기
		if(_rewardDictionary.Count > 0)
		{
			NGUIPopUp_RewardInfo _RewardInfo;
			//Facebook으로 받은 선물이 있다면
			if(_isFacebookReward)
			{
				//확인 텍스트
				string _confirmText = Util.Other.FindText(DataManager.TextNodeList, "NO", 50114, OptionManager.Language);
				// Appends the day's count out of 10, for example "(3/10)".
				_confirmText +="("+_facebookRequestCnt +"/"+ Lib.Bal._facebookRequestLimit+")";
				//페이스북 선물 팝업 띄우기
				_RewardInfo = Util.OtherNGUI.RewardInfoPopUp(GameObject.Find("popUp_Panel"), 50040, _confirmText, _rewardDictionary, true);
				//페이스북 선물 횟수 저장하기
				ObscuredPrefs.SetInt("FacebookRequestCount", _facebookRequestCnt);
			}
			else
			{
				//기본 팝업 띄우기
				_RewardInfo = Util.OtherNGUI.RewardInfoPopUp(GameObject.Find("popUp_Panel"), 50043, _rewardDictionary, true);
			}
			//카드 버튼 사용 불가하게 하기
			_RewardInfo.DisableCardButton();
		}
		//우편함 버튼 체크
		GameObject.Find("mail_Button").GetComponent<NGUIStore_MailButton>().CheckMail();
		yield break;
	}

	public void ExitButton()
	{
		//현재 활성 상태라면
		if (_isActive)
		{
			StartCoroutine(FadeEffect(false));
		}
	}
	
	private IEnumerator FadeEffect(bool isIn)
	{
		//종료 단계가 아니라면
		if (isIn)
		{
			_isActive = true;
			_Collider.enabled = true;
			// Fades at 5 per second, about 0.2 s in all. Each loop also stops if the other
			// direction takes over through _isActive.
			while (_Widget.alpha < 1.0f && _isActive)
			{
				_Widget.alpha += 5.0f * Time.deltaTime;
				yield return 0;
			}
		}
		else
		{
			_isActive = false;
			_Collider.enabled = false;
			while (_Widget.alpha > 0.0f && !_isActive)
			{
				_Widget.alpha -= 5.0f * Time.deltaTime;
				yield return 0;
			}
			// The mailbox is destroyed once the fade-out finishes.
			Destroy(gameObject);
		}
		yield break;
	}
}
