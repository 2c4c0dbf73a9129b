/*
 * A confirmation pop-up: a setter fills the message from a text number or a string and lays out
 * either two buttons or a single centred one, and the button scripts call Button with their index.
 * Index 1 runs the stored event as the pop-up fades out; index 0 only fades out. When _skipPref is
 * set, the skip button stays and any press with _isSetSkip stores false under that key in
 * ObscuredPrefs. The setters need Awake's lookups, so they run after instantiation; Start then
 * fades the pop-up in.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;
using UnityEngine;

public class NGUIPopUp_Info : MonoBehaviour
{
    public bool _isActive;
    /// <summary>
    /// Combined with a non-empty _skipPref, makes the next button press write the preference.
    /// </summary>
    public bool _isSetSkip;
    public string _skipPref;

    /// <summary>
    /// Set by SetUnavoidable, making ExitButton run the event as well.
    /// </summary>
    private bool _isUnavoidable;
    private NGUILabel_Localization _InfoLabel;
    private NGUIPopUp_Info_Button _YesButton;
    private NGUIPopUp_Info_Button _NoButton;

    // Widget
    private UIWidget _Widget;
    private Collider _Collider;

    // Event
    private EventDelegate _Event;

    // Position
    private Vector2 _YesPos = new Vector2(125f, -210);
    private Vector2 _NoPos = new Vector2(-125, -210);
    private Vector2 _OkPos = new Vector2(0, -210);

    #region [FindComponent]
    private void Awake()
    {
        _InfoLabel = transform.Find("info_Container/info_Label").GetComponent<NGUILabel_Localization>();
        _YesButton = transform.Find("yes_Button").GetComponent<NGUIPopUp_Info_Button>();
        _NoButton = transform.Find("no_Button").GetComponent<NGUIPopUp_Info_Button>();

        _Widget = GetComponent<UIWidget>();
        _Collider = GetComponent<Collider>();
    }
    #endregion

    #region [Start]
    private void Start()
    {
        _Widget.alpha = 0;
        // Without a preference key the skip button has nothing to store, so it is removed.
        if (string.IsNullOrEmpty(_skipPref))
        {
            Destroy(transform.Find("info_Container/skip_Button").gameObject);
        }
        StartCoroutine(FadeEffect(true));
    }
    #endregion

    #region [SetPopUp]
    public void SetPopUp(int textNo, EventDelegate targetEvent)
    {
        _InfoLabel.SetTextNo(textNo);

        // With an event, the no button goes left with entry 50015 and the yes button right with
        // 50014; without one, the no button alone sits centred with entry 50016 and the yes button
        // is hidden.
        if (targetEvent != null)
        {
            _Event = targetEvent;

            _NoButton.GetComponentInChildren<NGUILabel_Localization>().SetTextNo(50015);
            _NoButton.transform.localPosition = _NoPos;
            _YesButton.GetComponentInChildren<NGUILabel_Localization>().SetTextNo(50014);
            _YesButton.transform.localPosition = _YesPos;
        }
        else
        {
            _NoButton.GetComponentInChildren<NGUILabel_Localization>().SetTextNo(50016);
            _NoButton.transform.localPosition = _OkPos;
            _YesButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Same layout as the text-number overload, but the given string is shown after marker
    /// replacement.
    /// </summary>
    public void SetPopUp(string text, EventDelegate targetEvent)
    {
        _InfoLabel.SetText(text);

        if (targetEvent != null)
        {
            _Event = targetEvent;

            _NoButton.GetComponentInChildren<NGUILabel_Localization>().SetTextNo(50015);
            _NoButton.transform.localPosition = _NoPos;
            _YesButton.GetComponentInChildren<NGUILabel_Localization>().SetTextNo(50014);
            _YesButton.transform.localPosition = _YesPos;
        }
        else
        {
            _NoButton.GetComponentInChildren<NGUILabel_Localization>().SetTextNo(50016);
            _NoButton.transform.localPosition = _OkPos;
            _YesButton.gameObject.SetActive(false);
        }
    }

    public void SetBigPopUp(int textNo, EventDelegate targetEvent)
    {
        // Enlarges the box to 875 by 425 and the label to 800 by 290 at size 29, moves the buttons
        // down to y -240 and the skip button to y -170.
        transform.Find("info_Container/skip_Button").localPosition = new Vector2(0f, -170);

        UISprite InfoBackground = transform.Find("info_Container/info_Background").GetComponent<UISprite>();
        InfoBackground.width = 875;
        InfoBackground.height = 425;

        _InfoLabel.UILabel.width = 800;
        _InfoLabel.UILabel.height = 290;

        _InfoLabel.UILabel.fontSize = 29;
        // Emptying the size array stops the label's Start from replacing size 29 with a
        // per-language size.
        _InfoLabel.i_fontSizeArray = new int[0];
        _InfoLabel.SetTextNo(textNo);

        if (targetEvent != null)
        {
            _Event = targetEvent;

            _NoButton.GetComponentInChildren<NGUILabel_Localization>().SetTextNo(50015);
            _NoButton.transform.localPosition = new Vector2(-125, -240);
            _YesButton.GetComponentInChildren<NGUILabel_Localization>().SetTextNo(50014);
            _YesButton.transform.localPosition = new Vector2(125f, -240);
        }
        else
        {
            _NoButton.GetComponentInChildren<NGUILabel_Localization>().SetTextNo(50016);
            _NoButton.transform.localPosition = new Vector2(0, -240);
            _YesButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Leaves only the yes button, centred, with entry 50016.
    /// </summary>
    public void SetUnavoidable()
    {
        _isUnavoidable = true;

        _NoButton.gameObject.SetActive(false);
        _YesButton.GetComponentInChildren<NGUILabel_Localization>().SetTextNo(50016);
        _YesButton.transform.localPosition = _OkPos;
    }
    #endregion

    #region [Button]
    public void Button(int buttonIndex)
    {
        // Cleared by the fade-out, so only the first press acts and later presses are ignored.
        if (_isActive)
        {
            if (!string.IsNullOrEmpty(_skipPref) && _isSetSkip)
            {
                ObscuredPrefs.SetBool(_skipPref, false);
            }

            switch (buttonIndex)
            {
                case 1:
                    StartCoroutine(FadeEffect(false));
                    // The event runs in the same frame the fade-out starts.
                    _Event.Execute();
                    break;
                case 0:
                    StartCoroutine(FadeEffect(false));
                    break;

                default:
                    Debug.Log("Wrong Index: " + buttonIndex);
                    break;
            }

        }
    }

    /// <summary>
    /// Unlike Button, this path has no _isActive guard, and with _isUnavoidable set it runs the
    /// event before fading out.
    /// </summary>
    public void ExitButton()
    {
        if (!string.IsNullOrEmpty(_skipPref) && _isSetSkip)
        {
            ObscuredPrefs.SetBool(_skipPref, false);
        }

        if (_isUnavoidable)
        {
            _Event.Execute();
        }
        StartCoroutine(FadeEffect(false));
    }
    #endregion

    #region [FadeEffect]
    private IEnumerator FadeEffect(bool isIn)
    {
        if (isIn)
        {
            _isActive = true;
            _Collider.enabled = true;

            while (_Widget.alpha < 1 && _isActive)
            {
                _Widget.alpha += 5 * Time.deltaTime;
                yield return 0;
            }

            yield break;
        }

        _isActive = false;
        _Collider.enabled = false;
        while (_Widget.alpha > 0 && _isActive == false)
        {
            _Widget.alpha -= 5 * Time.deltaTime;
            yield return 0;
        }

        Destroy(gameObject);
    }
    #endregion
}
