/*
 * Drives the store scene: Escape handling that closes open popups in priority order, and a
 * purchase coroutine that branches on currency type. A static _isPurchasing flag and the loading
 * widget's _isActive bracket each purchase, and the Escape handler ignores input while the widget
 * is active. Soft-currency purchases first fetch the brick balance from the configured server
 * developer, registering the player beforehand if needed. Infinite-heart purchases then hand off
 * to a second coroutine that records server time and clears the flags itself.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class StoreManager : MonoBehaviour
{
	// Singleton
	private static StoreManager _Manager;

	public static StoreManager Instance
	{
		get
		{
			if (_Manager == null)
			{
				_Manager = FindObjectOfType(typeof(StoreManager)) as StoreManager;

				if (_Manager == null)
				{
					GameObject _Object = new GameObject("storeMamager");
					_Manager = _Object.AddComponent<StoreManager>();
				}
			}
			return _Manager;
		}
	}

	// Variable
	private static int _tabIndex = 0;
	/// <summary>
	/// Static, so a value set in another scene before the store loads, such as the main menu
	/// setting 0, survives the scene change.
	/// </summary>
	public static int TabIndex { get { return _tabIndex; } set { _tabIndex = value; } }

	/// <summary>
	/// Static guard shared by every StoreManager instance; it is true from the start of a purchase
	/// until one of its exit paths clears it.
	/// </summary>
	private static bool _isPurchasing = false;

	// Local Variable
	private NGUIStore_ProductPack _SelectedProductPack;

	// Cached Variable
	private NGUILoad_SceneLoad _SceneLoad;
	private NGUILoad_LoadingWidget _LoadingWidget;

	/// <summary>
	/// Result slot filled by GetBricksBalance, because a coroutine cannot hand a value back to
	/// BuyProductSequence directly.
	/// </summary>
	private bool _getBricksBalanceSuccess;



	#region Execution
	void Start()
	{
		// StatusBar
		Util.OtherNGUI.StatusBar(GameObject.Find("scene_Panel"), false);

		// SceneLoad
		_SceneLoad = Util.OtherNGUI.SceneLoad(GameObject.Find("scene_Panel"));

		// LoadingWidget
		_LoadingWidget = Util.OtherNGUI.LoadingBar(GameObject.Find("loading_Panel"));
		_LoadingWidget._targetObject = this.gameObject;

		// BGM
		AudioManager.Instance.PlayGameBGM("80_arcadeFunk");
	}

	/// <summary>
	/// Escape is ignored during the first-play tutorial, which TitleManager tracks in a static
	/// flag.
	/// </summary>
	void Update()
	{
		// BackButton
		if (!TitleManager._firstPlay && Input.GetKeyUp(KeyCode.Escape))
		{
			// 중복 PopUp 방지
			GameObject _LoadingWidget = GameObject.Find("widget_Loading");
			if (_LoadingWidget != null)
			{
				if (_LoadingWidget.GetComponent<NGUILoad_LoadingWidget>()._isActive) // NGUILoad_LoadingBar가 하나라도 실행 중이면 더 이상 실행하지 않음
				{
					return;
				}
			}

			// 단계별
			GameObject _DescriptionPopUp = GameObject.Find("popUp_Description");
			// The description and skill popups close without returning, so the same press
			// continues down the chain. Each later popup consumes the press with a return, and
			// only when none is open does BackButton load the main menu.
			if (_DescriptionPopUp != null)
			{
				_DescriptionPopUp.GetComponent<NGUIPopUp_Description>().OnClick();
			}

			GameObject _SkillPopUp = GameObject.Find("popUp_SkillDescription");
			if (_SkillPopUp != null)
			{
				_SkillPopUp.GetComponent<NGUIPopUp_SkillDescription>().OnClick();
			}

			GameObject _InfoPopUp = GameObject.Find("popUp_Info");
			if (_InfoPopUp != null)
			{
				_InfoPopUp.GetComponent<NGUIPopUp_Info>().ExitButton();
				return;
			}

			GameObject _RewardInfoPopUp = GameObject.Find("popUp_RewardInfo");
			if (_RewardInfoPopUp != null)
			{
				_RewardInfoPopUp.GetComponent<NGUIPopUp_RewardInfo>().Button(1);
				return;
			}

			GameObject _KeyboardPopUp = GameObject.Find("popUp_Keyboard");
			if (_KeyboardPopUp != null)
			{
				_KeyboardPopUp.GetComponent<NGUIPopUp_Keyboard>().ExitButton();
				return;
			}
			GameObject _MailBoxPopUp = GameObject.Find("store_MailBox");
			if (_MailBoxPopUp != null)
			{
				_MailBoxPopUp.GetComponent<NGUIStore_MailBox>().ExitButton();
				return;
			}

			GameObject _ProductPopUp = GameObject.Find("popUp_ProductPack");
			if (_ProductPopUp != null)
			{
				_ProductPopUp.GetComponent<NGUIStore_PopUp_ProductPack>().Button(0);
				return;
			}

			BackButton();
		}
	}
	#endregion



	#region Bricks
	/// <summary>
	/// Callback for the not-enough-bricks popup; setting the tab index to 0 is its only effect
	/// here.
	/// </summary>
	private void ToBricksTab()
	{
		_tabIndex = 0;
	}

	public void BuyProduct()
	{
		StartCoroutine(BuyProductSequence());
	}

	IEnumerator BuyProductSequence()
	{
		// A press while a purchase is running ends the coroutine at once and leaves both flags as
		// they are.
		if (!_isPurchasing)
		{
			_LoadingWidget._isActive = true;
			_isPurchasing = true;

			// Hard-currency purchases skip the balance check; BricksManager runs the purchase and
			// this coroutine polls _onHardPurchase until it clears.
			if (_SelectedProductPack._currencyType == 13) // HardCurrency
			{
				BricksManager.Instance.HardPurchaseStart(_SelectedProductPack._productID);
				yield return new WaitWhile(() => BricksManager.Instance._onHardPurchase);

				if (BricksManager.Instance._isHardPurchaseSuccess)
				{
					// On success the player is marked as an in-app buyer in protected prefs.
					if (!ObscuredPrefs.GetBool("InAppUser", false)) 
					{
						ObscuredPrefs.SetBool("InAppUser", true);
					}

					GameObject _Label = GameObject.Find("info_Label");
					if (_Label)
					{
						Destroy(_Label);
					}

					// Bricks show amount plus extra amount, so 100 with 20 extra displays 120; the
					// heart and power-up rewards below show only _productAmount.
					Util.OtherNGUI.RewardInfoPopUp(GameObject.Find("popUp_Panel"), 50082, 50023, _SelectedProductPack._productType, _SelectedProductPack._productAmount + _SelectedProductPack._productExtraAmount, false); // 구매를 완료했습니다!
				}
			}
			else if (_SelectedProductPack._currencyType == 12) // SoftCurrency
			{
				// A failed balance fetch aborts before any comparison and clears both flags here,
				// because yield break skips the common reset at the end.
				yield return GetBricksBalance();
				if (!_getBricksBalanceSuccess)
				{
					Util.OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"), 50093); // 브릭의 개수를 불러오지 못했습니다.

					_LoadingWidget._isActive = false;
					_isPurchasing = false;
					yield break;
				}

				// Example: 80 bricks against a cost of 100 fails this check and opens the popup
				// that offers the brick tab; exactly 100 passes.
				if (BricksManager.CurrentBricks >= _SelectedProductPack._currencyAmount)
				{
					if (_SelectedProductPack._productType == 0) // Brick
					{
						BricksManager.Instance.SoftPurchaseStart(_SelectedProductPack._productID);
						yield return new WaitWhile(() => BricksManager.Instance._onSoftPurchase);

						if (BricksManager.Instance._isSoftPurchaseSuccess)
						{
							Util.OtherNGUI.RewardInfoPopUp(GameObject.Find("popUp_Panel"), 50082, 50023, _SelectedProductPack._productType, _SelectedProductPack._productAmount + _SelectedProductPack._productExtraAmount, true);
						}
					}
					else if (_SelectedProductPack._productType == 10) // Heart
					{
						// An amount of -1 selects the infinite-heart path; if one is already
						// running, nothing is bought and control falls through to the shared
						// reset.
						if (_SelectedProductPack._productAmount == -1) // 무한 하트
						{
							if (!NGUIStatus_StatusBar._isInfiniteHeart)
							{
								BricksManager.Instance.SoftPurchaseStart(_SelectedProductPack._productID);
								yield return new WaitWhile(() => BricksManager.Instance._onSoftPurchase);

								if (BricksManager.Instance._isSoftPurchaseSuccess)
								{
									if (DataManager.ServerDeveloper == Lib.Enum.ServerDeveloper.Solravio)
									{
										StartCoroutine(StartInfiniteHeart_Solravio());
									}
									else
									{
										StartCoroutine(StartInfiniteHeart_Talnerix());
									}
									// Leaves both flags set; the coroutine started above clears
									// them once its server time request finishes.
									yield break;
								}
							}
						}
						else // 하트
						{
							BricksManager.Instance.SoftPurchaseStart(_SelectedProductPack._productID);
							yield return new WaitWhile(() => BricksManager.Instance._onSoftPurchase);

							if (BricksManager.Instance._isSoftPurchaseSuccess)
							{
								Util.OtherNGUI.RewardInfoPopUp(GameObject.Find("popUp_Panel"), 50082, 50023, _SelectedProductPack._productType, _SelectedProductPack._productAmount, true);
							}
						}
					}
					else if (_SelectedProductPack._productType == 11) // PowerUp
					{
						BricksManager.Instance.SoftPurchaseStart(_SelectedProductPack._productID);
						yield return new WaitWhile(() => BricksManager.Instance._onSoftPurchase);

						if (BricksManager.Instance._isSoftPurchaseSuccess)
						{
							Util.OtherNGUI.RewardInfoPopUp(GameObject.Find("popUp_Panel"), 50082, 50023, _SelectedProductPack._productType, _SelectedProductPack._productAmount, true);
						}
					}
				}
				else
				{
					Util.OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"), 50090, new EventDelegate(ToBricksTab)); // 브릭이 부족합니다. 브릭 상점으로 이동하겠습니까?
				}
			}

			// Common exit for every path that did not break out earlier, including failed
			// purchases, which show no popup.
			_LoadingWidget._isActive = false;
			_isPurchasing = false;
		}
	}

	IEnumerator GetBricksBalance()
	{
		// When registration is missing, it is awaited before the balance request for each
		// developer.
		if (DataManager.ServerDeveloper == Lib.Enum.ServerDeveloper.Solravio)
		{
			if (!PlayerInfo_Solravio.IsRegistered)
			{
				ServerManager_Solravio.Instance.Register();
				yield return new WaitWhile(() => ServerManager_Solravio.Instance._isRegistering);
			}

			ServerManager_Solravio.Instance.GetBricksBalance();
			yield return new WaitWhile(() => ServerManager_Solravio.Instance._isGettingBricksBalance);
			// Solravio reports success through a flag; Talnerix reports it through an api code,
			// and only 100 sets success.
			_getBricksBalanceSuccess = ServerManager_Solravio.Instance._isGetBricksBalanceSuccess;
		}
		else if (DataManager.ServerDeveloper == Lib.Enum.ServerDeveloper.Talnerix)
		{
			if (!PlayerInfo_Talnerix.IsRegistered)
			{
				ServerManager_Talnerix.Instance.Register();
				yield return new WaitWhile(() => ServerManager_Talnerix.Instance._isRegistering);
			}

			ServerManager_Talnerix.Instance.GetBricksBalance();
			yield return new WaitWhile(() => ServerManager_Talnerix.Instance._isGettingBricksBalance);
			_getBricksBalanceSuccess = ServerManager_Talnerix.Instance._getBricksBalanceApiCode == 100;
		}
	}

	/// <summary>
	/// Logs the code and clears both purchase flags, so the store is ready for another attempt.
	/// </summary>
	private void OnPurchaseFailed(int apiCode)
	{
		Debug.Log("PurchaseFailed: " + apiCode.ToString());

		_LoadingWidget._isActive = false;
		_isPurchasing = false;
	}

	/// <summary>
	/// Shows the reward popup for the selected pack, then clears both purchase flags.
	/// </summary>
	private void OnPurchaseSuccess()
	{
		Util.OtherNGUI.RewardInfoPopUp(GameObject.Find("popUp_Panel"), 50082, 50023, _SelectedProductPack._productType, _SelectedProductPack._productAmount, true);

		_LoadingWidget._isActive = false;
		_isPurchasing = false;
	}

	IEnumerator StartInfiniteHeart_Solravio()
	{
		ServerManager_Solravio.Instance.GetTime();
		yield return new WaitWhile(() => ServerManager_Solravio.Instance._isGettingTime);

		// A MinValue server time counts as a failed request: nothing is recorded, but both flags
		// are still cleared.
		if (ServerManager_Solravio.Instance._ServerTimeNow != System.DateTime.MinValue)
		{
			// Stores the server start time beside the device UTC time at purchase, then passes
			// this object's name to SaveTimeTrack.
			DataManager.SavedTimeTrack._TimeDictionary["infiniteHeart"] = ServerManager_Solravio.Instance._ServerTimeNow;
			DataManager.SavedTimeTrack._TimeDictionary["infiniteHeartUtcTimeNow"] = DataManager.UtcDateTimeNow;
			DataManager.SaveTimeTrack(this.name);

			Util.OtherNGUI.RewardInfoPopUp(GameObject.Find("popUp_Panel"), 50082, 50023, _SelectedProductPack._productType, _SelectedProductPack._productAmount, false);
			NGUIStatus_StatusBar._isInfiniteHeart = true;
			NGUIStatus_StatusBar._isOutdated = true;
		}

		_LoadingWidget._isActive = false;
		_isPurchasing = false;
	}

	IEnumerator StartInfiniteHeart_Talnerix()
	{
		ServerManager_Talnerix.Instance.GetTimestamp();
		yield return new WaitWhile(() => ServerManager_Talnerix.Instance._isGettingTimestamp);

		// Only api code 100 records the times and sets the status-bar flags; any other code just
		// clears the purchase flags.
		if (ServerManager_Talnerix.Instance._getTimestampApiCode == 100)
		{
			DataManager.SavedTimeTrack._TimeDictionary["infiniteHeart"] = ServerManager_Talnerix.Instance._ServerTimeNow;
			DataManager.SavedTimeTrack._TimeDictionary["infiniteHeartUtcTimeNow"] = DataManager.UtcDateTimeNow;
			DataManager.SaveTimeTrack(this.name);

			NGUIStatus_StatusBar._isInfiniteHeart = true;
			NGUIStatus_StatusBar._isOutdated = true;
		}

		_LoadingWidget._isActive = false;
		_isPurchasing = false;
	}
	#endregion



	#region Event
	/// <summary>
	/// BuyProductSequence reads the pack stored here, so a pack must be selected before BuyProduct
	/// is called.
	/// </summary>
	public void ProductPackButton(NGUIStore_ProductPack product)
	{
		AudioManager.Instance.PlayClip(Lib.Aud._buttonIndex, Lib.Aud._button);

		_SelectedProductPack = product;
		Util.OtherNGUI.ProductPopUp(GameObject.Find("popUp_Panel"), product);
	}

	public void MailButton()
	{
		Util.OtherNGUI.StoreMailBox(GameObject.Find("mailBox_Panel"));
	}

	/// <summary>
	/// Also the fallback of the Escape chain when no popup is open.
	/// </summary>
	public void BackButton()
	{
		_SceneLoad.LoadWithBlack(Lib.Enum.SceneNum.MainMenu);
	}
	#endregion
}
