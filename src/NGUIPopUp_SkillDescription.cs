using System.Collections;
using UnityEngine;
using Util;

/// <summary>
/// Describes one skill (icon, name and description with its value) or the super skill card; fades
/// in on start and fades out and destroys itself on click.
/// </summary>
public class NGUIPopUp_SkillDescription : MonoBehaviour
{
    private UISprite _SkillSprite;
    private NGUILabel_Localization _NameLabel;
    private NGUILabel_Localization _DescriptionLabel;

    // Widget
    private UIWidget _Widget;
    private Collider _Collider;

    bool _isActive;

    #region [Awake]
    private void Awake()
    {
        _SkillSprite = transform.Find("skillDescription_Container/skill_Sprite").GetComponent<UISprite>();
        _NameLabel = transform.Find("skillDescription_Container/name_Label").GetComponent<NGUILabel_Localization>();
        _DescriptionLabel = transform.Find("skillDescription_Container/description_Label").GetComponent<NGUILabel_Localization>();

        _Widget = GetComponent<UIWidget>();
        _Collider = GetComponent<Collider>();
    }
    #endregion

    #region [Start]
    private void Start()
    {
        _Widget.alpha = 0;
        StartCoroutine(FadeEffect(true));
    }
    #endregion

    #region [OnClick]
    public void OnClick()
    {
        // Escape handlers call this too, so a second call during the fade-out is ignored.
        if (_isActive)
        {
            StartCoroutine(FadeEffect(false));
        }
    }
    #endregion

    #region [SetData]
    /// <summary>
    /// skillValue is already the value at skillLevel, so the level itself is not shown. Special
    /// skills (30100 and up) use the text rows of their normal skill.
    /// </summary>
    public void SetText(int skillNo, int skillLevel, float skillValue, string floatPoint)
    {
        _SkillSprite.spriteName = skillNo.ToString();
        _NameLabel.SetTextNo(CardTools.ToNormalSkill(skillNo));
        _DescriptionLabel.SetSkillDescription(skillNo, skillValue, floatPoint);
    }

    /// <summary>
    /// The super skill card (cardNo 10000) has no skill of its own: its name and sub name are
    /// shown.
    /// </summary>
    public void SetSuperSkill()
    {
        _SkillSprite.spriteName = Other.FindSpriteName(9);
        _NameLabel.SetTextNo(10000);
        _DescriptionLabel.SetTextNo(10100);
    }
    #endregion

    #region [FadeEffect]
    public IEnumerator FadeEffect(bool isIn)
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
