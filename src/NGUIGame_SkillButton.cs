/*
 * Shows up to two active and two passive skill icons during play. Each ActiveSkill or PassiveSkill
 * call takes the first empty slot and starts a coroutine. While that slot holds the skill, the
 * coroutine copies the skill's _reloadPer into the icon's fill every frame, then hides the icon
 * when the slot is cleared. If both slots are full, the call shows nothing. Active buttons sit at
 * a bottom corner chosen by GameManager_Input._isLeft and move whenever that flag changes.
 * SkillControl fades the whole widget and sets _isActive on every held skill, stopping any earlier
 * fade first.
 */
using System.Collections;
using UnityEngine;

public class NGUIGame_SkillButton : MonoBehaviour
{
    private UISprite _PassiveBackgroudSprite;

    /// <summary>
    /// Slot index i matches the child names "activeSkill{i}_Button" and "passiveSkill{i}_Sprite",
    /// so each array length must match the children that exist.
    /// </summary>
    private Skill[] _ActiveSkillArray = new Skill[2];
    private Skill[] _PassiveSkillArray = new Skill[2];

    /// <summary>
    /// Holds the running fade so that SkillControl can stop it before starting another.
    /// </summary>
    private UnityEngine.Coroutine _SkillControlCoroutine;

    private void Awake()
    {
        _PassiveBackgroudSprite = transform.Find("passiveSkill_Background").GetComponent<UISprite>();
    }

    private void Start()
    {
        _PassiveBackgroudSprite.alpha = 0f;

        // The top-right of the UI camera's viewport (layer 5, the UI layer) is converted into the
        // parent's space. The background is then placed at x 400, 80 units below the top edge.
        Vector2 v2_Pos = NGUITools.FindCameraForLayer(5).ViewportToWorldPoint(Vector2.one);
        v2_Pos = transform.parent.InverseTransformPoint(v2_Pos);
        v2_Pos.x = 400f;
        v2_Pos.y -= 80f;
        _PassiveBackgroudSprite.transform.localPosition = v2_Pos;
    }

    public void ActiveSkill(Skill activeSkill, EventDelegate eventDelegate)
    {
        StartCoroutine(ActiveSkillSequence(activeSkill, eventDelegate));
    }
    private IEnumerator ActiveSkillSequence(Skill activeSkill, EventDelegate eventDelegate)
    {
        // The first free slot wins. A third concurrent active skill finds no slot and ends without
        // showing anything.
        for (int i = 0; i < _ActiveSkillArray.Length; i++)
        {
            if (_ActiveSkillArray[i] == null)
            {
                _ActiveSkillArray[i] = activeSkill;

                GameObject _ActiveSkill = transform.Find("activeSkill" + i + "_Button").gameObject;

                bool _isRight = true;

                // In the tutorial play scene, an indicator is also pointed at the button.
                if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == Lib.Scn._11TutorialPlay)
                {
                    Util.GameNGUI.TutorialIndicator(GameObject.Find("game_Panel"), _ActiveSkill.transform, true);
                }

                // When _isLeft is set, the button goes to the bottom-right at x 500; otherwise it
                // goes to the bottom-left at x -500. Slot 0 sits 130 above the bottom edge and
                // slot 1 sits 280 above it.
                if (GameManager_Input._isLeft)
                {
                    _isRight = true;

                    Vector2 v2_Pos = NGUITools.FindCameraForLayer(5).ViewportToWorldPoint(new Vector2(1, 0));
                    v2_Pos = transform.parent.InverseTransformPoint(v2_Pos);
                    v2_Pos.x = 500f;
                    v2_Pos.y += 130 + (i * 150);

                    _ActiveSkill.transform.localPosition = v2_Pos;
                }
                else if (!GameManager_Input._isLeft)
                {
                    _isRight = false;

                    Vector2 v2_Pos = NGUITools.FindCameraForLayer(5).ViewportToWorldPoint(Vector2.zero);
                    v2_Pos = transform.parent.InverseTransformPoint(v2_Pos);
                    v2_Pos.x = -500f;
                    v2_Pos.y += 130 + (i * 150);

                    _ActiveSkill.transform.localPosition = v2_Pos;
                }

                _ActiveSkill.GetComponent<BoxCollider>().enabled = true;
                _ActiveSkill.GetComponent<NGUIGame_ActiveSkillButton>().SetActiveSkill(eventDelegate);

                UISprite _Sprite = transform.Find("activeSkill" + i + "_Button/skillIcon_Sprite").GetComponent<UISprite>();
                _Sprite.spriteName = activeSkill._spriteName;
                _Sprite.alpha = 1f;

                // Each frame, the button is moved only when the flag and the tracked side
                // disagree, so it is not repositioned every frame.
                while (_ActiveSkillArray[i] != null)
                {
                    if (GameManager_Input._isLeft && !_isRight)
                    {
                        _isRight = true;

                        Vector2 v2_Pos = NGUITools.FindCameraForLayer(5).ViewportToWorldPoint(new Vector2(1, 0));
                        v2_Pos = transform.parent.InverseTransformPoint(v2_Pos);
                        v2_Pos.x = 500f;
                        v2_Pos.y += 130 + (i * 150);

                        _ActiveSkill.transform.localPosition = v2_Pos;
                    }
                    else if (!GameManager_Input._isLeft && _isRight)
                    {
                        _isRight = false;

                        Vector2 v2_Pos = NGUITools.FindCameraForLayer(5).ViewportToWorldPoint(Vector2.zero);
                        v2_Pos = transform.parent.InverseTransformPoint(v2_Pos);
                        v2_Pos.x = -500f;
                        v2_Pos.y += 130 + (i * 150);

                        _ActiveSkill.transform.localPosition = v2_Pos;
                    }

                    // The reload ratio is cast to float and drives the radial fill of the icon.
                    _Sprite.fillAmount = (float)_ActiveSkillArray[i]._reloadPer;

                    yield return 0;
                }

                // Once the slot is cleared, the icon is hidden and the coroutine ends.
                _Sprite.alpha = 0f;

                yield break;
            }
        }
        yield break;
    }

    public void PassiveSkill(Skill passiveSkill)
    {
        StartCoroutine(PassiveSkillSequence(passiveSkill));
    }
    private IEnumerator PassiveSkillSequence(Skill passiveSkill)
    {
        for (int i = 0; i < _PassiveSkillArray.Length; i++)
        {
            if (_PassiveSkillArray[i] == null)
            {
                _PassiveSkillArray[i] = passiveSkill;

                UISprite _Sprite = transform.Find("passiveSkill_Background/passiveSkill" + i + "_Sprite").GetComponent<UISprite>();
                _Sprite.spriteName = passiveSkill._spriteName;
                _Sprite.alpha = 1f;
                // The shared background is shown whenever any passive skill is added.
                _PassiveBackgroudSprite.alpha = 1f;


                // Repositions the passive icons for the slot count. With one skill, slot 0 sits at
                // x 30; with two, slot 0 moves to -1.5 and slot 1 sits at 71.
                PassiveSkillPos(i);

                while (_PassiveSkillArray[i] != null)
                {
                    _Sprite.fillAmount = (float)_PassiveSkillArray[i]._reloadPer;

                    yield return 0;
                }

                _Sprite.alpha = 0f;
                _PassiveBackgroudSprite.alpha = 0f;

                yield break;
            }
        }
        yield break;
    }
    private void PassiveSkillPos(int skillNo)
    {
        if (skillNo == 0)
        {
            transform.Find("passiveSkill_Background/passiveSkill0_Sprite").localPosition = new Vector2(30f, 0f);
        }
        else
        {
            transform.Find("passiveSkill_Background/passiveSkill0_Sprite").localPosition = new Vector2(-1.5f, 0f);
            transform.Find("passiveSkill_Background/passiveSkill1_Sprite").localPosition = new Vector2(71f, 0f);
        }
    }

    public void SkillControl(bool isVisible)
    {
        // Stopping the earlier fade keeps two coroutines from pushing alpha in opposite
        // directions.
        if (_SkillControlCoroutine != null)
        {
            StopCoroutine(_SkillControlCoroutine);
        }
        _SkillControlCoroutine = StartCoroutine(SkillControlSequence(isVisible));
    }
    /// <summary>
    /// A new call stops the previous fade, so only one fade changes alpha at a time.
    /// </summary>
    private IEnumerator SkillControlSequence(bool isVisible)
    {
        // The fade runs at 1 alpha per second, so a full fade takes about one second.
        UIWidget _Widget = GetComponent<UIWidget>();

        #region # 스킬 켜기 #
        // Held skills are flagged active before the fade-in starts. Turning off flags them
        // inactive at once, before the widget has faded out.
        if (isVisible)
        {
            for (int i = 0; i < _ActiveSkillArray.Length; i++)
            {
                if (_ActiveSkillArray[i] != null)
                {
                    _ActiveSkillArray[i]._isActive = true;
                }
            }
            for (int i = 0; i < _PassiveSkillArray.Length; i++)
            {
                if (_PassiveSkillArray[i] != null)
                {
                    _PassiveSkillArray[i]._isActive = true;
                }
            }
            while (_Widget.alpha < 1f)
            {
                _Widget.alpha += Time.deltaTime;
                yield return 0;
            }
        }
        #endregion

        #region # 스킬 끄기 #
        else
        {
            for (int i = 0; i < _ActiveSkillArray.Length; i++)
            {
                if (_ActiveSkillArray[i] != null)
                {
                    _ActiveSkillArray[i]._isActive = false;
                }
            }
            for (int i = 0; i < _PassiveSkillArray.Length; i++)
            {
                if (_PassiveSkillArray[i] != null)
                {
                    _PassiveSkillArray[i]._isActive = false;
                }
            }
            while (_Widget.alpha > 0f)
            {
                _Widget.alpha -= Time.deltaTime;
                yield return 0;
            }
        }
        #endregion
    }
}
