/*
 * Shows a modal of 1–5 cards that flip face-up in sequence, then reveals an OK button that closes
 * it. `Start` fades the panel in, lowers the music and hides the status bar. `SetCards` lays out
 * and animates the cards and schedules the OK button and sound. `Button` runs the optional
 * `_Event`, fades out, restores the music and status bar, and destroys the object. The fade loops
 * check `_isActive`, so starting a fade in the other direction ends the running loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NGUIEffect_CardCheck : MonoBehaviour {
	/// <summary>
	/// True from the start of the fade-in until the fade-out begins; `Button` ignores clicks while
	/// it is false.
	/// </summary>
	public bool _isActive = false;
	
	UIWidget _Widget;
	Collider _Collider;
	UIWidget _OkWidget;

	/// <summary>
	/// Incremented once per card in `SetCards`; `Sound` uses it to choose between the single-card
	/// and multi-card clip.
	/// </summary>
	int i_cardCnt = 0;

	/// <summary>
	/// Optional callback, executed once when the OK button closes the panel, before the fade-out.
	/// </summary>
	public EventDelegate _Event = null;

	void Awake() {
		_Widget = GetComponent<UIWidget>();
		_Collider = GetComponent<Collider>();
		_OkWidget = transform.Find("ok_Button").GetComponent<UIWidget>();
	}

	void Start() {
		_Widget.alpha = 0.0f;
		_OkWidget.alpha = 0.0f;

		StartCoroutine(FadeEffect(true));
	}

	/// <summary>
	/// Instantiates one card prefab per entry as a child of this panel.
	/// </summary>
	public void SetCards(List<Card> cardList) {
		GameObject _Card;

		NGUI_Card[] _cardArray = new NGUI_Card[cardList.Count];

		for(int i=0;i<cardList.Count;++i) {
            i_cardCnt++;
            _Card = NGUITools.AddChild(this.gameObject, Resources.Load("Prefabs/NGUI/container_Card") as GameObject);
            // Scale shrinks 0.1 per card: 1 card gives 1.4, 3 cards give 1.2, 5 cards give 1.0.
            _Card.transform.localScale = new Vector2(1.5f - 0.1f * cardList.Count, 1.5f - 0.1f * cardList.Count);

			// Cards are spaced evenly around x 0. Three cards land at -300, 0 and 300, four at
			// -390, -130, 130 and 390, and five at -440, -220, 0, 220 and 440. Other counts keep
			// the prefab's default position.
			if(cardList.Count == 1){
				_Card.transform.localPosition = Vector2.zero;
			}
			else if(cardList.Count == 2) {
				_Card.transform.localPosition = new Vector2(-150.0f + 300.0f * i, 0.0f);
			}
			else if(cardList.Count == 3){
				_Card.transform.localPosition = new Vector2(-300.0f + 300.0f * i, 0.0f);
			}
			else if(cardList.Count == 4){
				_Card.transform.localPosition = new Vector2(-390.0f + 260.0f * i, 0.0f);
			}
			else if(cardList.Count == 5){
				_Card.transform.localPosition = new Vector2(-440.0f + 220.0f * i, 0.0f);
			}

			_cardArray[i] = _Card.GetComponent<NGUI_Card>();
			_cardArray[i].SetDepth(1);
			_cardArray[i]._showInfo = true;
			_cardArray[i].ShowBack();
			// Flip delays stagger by 0.15 s: card 0 at 0.5 s, card 1 at 0.65 s, card 2 at 0.8 s.
			_cardArray[i].SwitchToFront(cardList[i], 0.5f + 0.15f * i);
		}
		
		// The OK button starts fading in later as the card count grows: 3 cards wait 1.1 s.
		StartCoroutine(ShowOKButton(0.8f + 0.1f * cardList.Count));

		Invoke ("Sound", 0.7f);
	}

	/// <summary>
	/// A count of exactly 1 plays the single-card clip, and any other count plays the multi-card
	/// clip.
	/// </summary>
	void Sound(){
		if (i_cardCnt == 1) {
			AudioManager.Instance.PlayClip (Lib.Aud._cardGetIndex, Lib.Aud._cardGet);
		} else {
			AudioManager.Instance.PlayClip (Lib.Aud._cardsGetIndex, Lib.Aud._cardsGet);
		}
	}

	/// <summary>
	/// The OK widget's alpha only rises after `ShowOKButton` has waited, so clicks before the
	/// button begins to appear do nothing.
	/// </summary>
	public void Button() {
		if(_isActive == true) {
			if(_OkWidget.alpha > 0.0f) {
                if (_Event != null)
                {
                    _Event.Execute();
                }

				StartCoroutine(FadeEffect(false));
			}
		}
	}

	/// <summary>
	/// After the wait, the alpha rises by frame time, taking about one second, then is pinned to
	/// exactly 1.
	/// </summary>
	IEnumerator ShowOKButton(float waitTime) {
		yield return new WaitForSeconds(waitTime);

		while(_OkWidget.alpha < 1.0f) {
			_OkWidget.alpha += Time.deltaTime;
			yield return 0;
		}

		_OkWidget.alpha = 1.0f;
	}

	/// <summary>
	/// Fading in sets the state, enables the collider, drops the music volume to 0.1 and hides the
	/// status bar. Fading out reverses all four before fading.
	/// </summary>
	IEnumerator FadeEffect(bool _isIn) {
		if(_isIn == true) {
			_isActive = true;
			_Collider.enabled = true;

            AudioManager.Instance.ChangeBGMVolume(0.1f);
            NGUIStatus_StatusBar._isVisible = false;

			// Alpha rises 5 per second, about 0.2 s to full; the loop quits early if a fade-out
			// has begun.
			while(_Widget.alpha < 1.0f && _isActive == true) {
				_Widget.alpha += 5.0f * Time.deltaTime;
				yield return 0;
			}
		}
		else {
			_isActive = false;
			_Collider.enabled = false;

            AudioManager.Instance.ChangeBGMVolume(Lib.Aud._bgm);
            NGUIStatus_StatusBar._isVisible = true;

			// The fade-out loop also quits early if `_isActive` turns true again.
			while(_Widget.alpha > 0.0f && _isActive == false) {
				_Widget.alpha -= 5.0f * Time.deltaTime;
				yield return 0;
			}
			
			// The object is destroyed once the fade ends, so the panel is single-use.
			Destroy(this.gameObject);
		}
	}
}
