using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using Util;

/// <summary>
/// Story box: shows the text rows of one text number one after another, the next on each tap, and
/// fades out after the last. Rows whose KEYNO is 90 or more are failure lines and are left out of
/// the story.
/// </summary>
public class NGUIPopUp_StoryText : MonoBehaviour
{
    public bool _isActive;
    // Wait before the box fades in; _isActive is already true while waiting.
    public float _delay;

    private NGUILabel_Localization _StoryLabel;

    private List<XmlNode> _LineList = new List<XmlNode>();
    private int _lineIndex;

    // Widget
    private UIWidget _Widget;
    private Collider _Collider;

    #region [FindComponent]
    private void Awake()
    {
        _StoryLabel = transform.Find("storyText_Container/story_Label").GetComponent<NGUILabel_Localization>();

        _Widget = GetComponent<UIWidget>();
        _Collider = GetComponent<Collider>();
    }
    #endregion

    #region [Start]
    private void Start()
    {
        _Widget.alpha = 0;
        _Collider.enabled = false;
        StartCoroutine(FadeEffect(true));
    }
    #endregion

    #region [SetText]
    public void SetText(int textNo)
    {
        _LineList.Clear();

        List<XmlNode> nodeList = Other.FindNodeList(DataManager.TextNodeList, textNo);
        if (nodeList != null)
        {
            for (int i = 0; i < nodeList.Count; i++)
            {
                if (KeyNo(nodeList[i]) < 90)
                {
                    _LineList.Add(nodeList[i]);
                }
            }
        }

        ShowLine(0);
    }

    /// <summary>
    /// Starts at the row of index startNo (counted over all rows of the text number) and shows the
    /// rows that follow it with the same whole KEYNO, e.g. one failure message.
    /// </summary>
    public void SetText(int textNo, int startNo)
    {
        _LineList.Clear();

        List<XmlNode> nodeList = Other.FindNodeList(DataManager.TextNodeList, textNo);
        if (nodeList != null && startNo < nodeList.Count)
        {
            int startKeyNo = KeyNo(nodeList[startNo]);
            for (int i = startNo; i < nodeList.Count && KeyNo(nodeList[i]) == startKeyNo; i++)
            {
                _LineList.Add(nodeList[i]);
            }
        }

        ShowLine(0);
    }

    private int KeyNo(XmlNode node)
    {
        return Mathf.FloorToInt(float.Parse(node.SelectSingleNode("KEYNO").InnerText, System.Globalization.CultureInfo.InvariantCulture));
    }

    private void ShowLine(int lineIndex)
    {
        _lineIndex = lineIndex;
        if (_lineIndex < _LineList.Count)
        {
            _StoryLabel.SetText(Other.FindText(_LineList[_lineIndex], OptionManager.Language));
        }
    }
    #endregion

    #region [Button]
    /// <summary>
    /// A tap shows the next line; after the last one the box closes.
    /// </summary>
    private void OnClick()
    {
        if (_isActive)
        {
            if (_lineIndex + 1 < _LineList.Count)
            {
                ShowLine(_lineIndex + 1);
            }
            else
            {
                StartCoroutine(FadeEffect(false));
            }
        }
    }

    public void ExitButton()
    {
        if (_isActive)
        {
            StartCoroutine(FadeEffect(false));
        }
    }
    #endregion

    #region [FadeEffect]
    private IEnumerator FadeEffect(bool isIn)
    {
        if (isIn)
        {
            _isActive = true;

            if (_delay > 0)
            {
                yield return new WaitForSeconds(_delay);
            }
            // Closed during the delay.
            if (_isActive == false)
            {
                yield break;
            }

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
