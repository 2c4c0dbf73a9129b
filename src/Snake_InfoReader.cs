/*
 * Sets up the player head from the card held in SelectManager._Card. Start applies the sprite,
 * color and boosters first, then, outside the tutorial scene, adds up to two skill components from
 * the card's skill arrays. The chosen color is written to GameManager.Instance._PlayerColor, which
 * projectiles and fuel carriers read. Nothing changes when no card is selected.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Snake_InfoReader : MonoBehaviour
{
    void Start()
    {
        SetImage();

        // In tutorial play the head gets the card's look but no skills.
        if (SceneManager.GetActiveScene().buildIndex != Lib.Scn._11TutorialPlay)
        {
            SetSkill();
        }
    }

    private void SetImage()
    {
        if (SelectManager._Card != null)
        {
            Card _Card = SelectManager._Card;
            // The sprite is picked by matching the card number, as a string, against the sprites
            // loaded from the atlas.
            var _Sprites = Resources.LoadAll<Sprite>("Sprites/Heroes/playerAtlas");
            Sprite _SelectedSprite = Util.Other.SpritePicker(_Sprites, _Card._cardInfoDictionary["cardNo"].ToString());

            Color _selectedColor = Util.Player.PlayerColor(_Card._cardInfoDictionary["colorNo"]);
            // Projectiles and fuel carrier visuals read this shared player color.
            GameManager.Instance._PlayerColor = _selectedColor;

            // The card number also selects the booster layout.
            AddBooster(_Card._cardInfoDictionary["cardNo"]);

            // Needs a Snake_Body_Head on this same object; its original color is stored along with
            // the sprite and current color.
            Snake_Body_Head _Head = GetComponent<Snake_Body_Head>();
            _Head._Renderer.sprite = _SelectedSprite;
            _Head._Renderer.color = _selectedColor;
            _Head._OriginalColor = _selectedColor;
        }
    }

    /// <summary>
    /// Does nothing without a selected card; otherwise it adds the skills over two frames.
    /// </summary>
    public void SetSkill()
    {
        if (SelectManager._Card != null)
        {
            StartCoroutine(SetSkillSequence());
        }
    }

    private IEnumerator SetSkillSequence()
    {

        Card _Card = SelectManager._Card;

        // A skill number of 0 leaves that slot without a component.
        if (_Card._skillNoArray[0] != 0)
        {
            AddSkill(_Card._skillNoArray[0], _Card._skillValueArray[0], _Card._encryptionFloatArray[0]);
        }

        // Waits one frame, so the second skill component is added on the frame after the first.
        yield return 0;

        if (_Card._skillNoArray[1] != 0)
        {
            AddSkill(_Card._skillNoArray[1], _Card._skillValueArray[1], _Card._encryptionFloatArray[1]);
        }
    }

    private void AddSkill(int index, float value, float encryptionFloat)
    {

        Skill _NewSkill = null;

        // The card's skill number is first converted by Util.CardTools.ToNormalSkill, and the
        // result selects one of eleven Skill component types to add to this object.
        switch (Util.CardTools.ToNormalSkill(index))
        {
            case 30001:
                _NewSkill = gameObject.AddComponent<Skill_Active_Slow>();
                break;
            case 30002:
                _NewSkill = gameObject.AddComponent<Skill_Passive_ExtraJoint>();
                break;
            case 30003:
                _NewSkill = gameObject.AddComponent<Skill_Passive_SeekingBomb>();
                break;
            case 30004:
                _NewSkill = gameObject.AddComponent<Skill_Passive_Gravity>();
                break;
            case 30005:
                _NewSkill = gameObject.AddComponent<Skill_Passive_BigBomb>();
                break;
            case 30006:
                _NewSkill = gameObject.AddComponent<Skill_Passive_Shield>();
                break;
            case 30007:
                _NewSkill = gameObject.AddComponent<Skill_Active_Missile>();
                break;
            case 30008:
                _NewSkill = gameObject.AddComponent<Skill_Active_EMP>();
                break;
            case 30009:
                _NewSkill = gameObject.AddComponent<Skill_Active_Invincible>();
                break;
            case 30010:
                _NewSkill = gameObject.AddComponent<Skill_Active_DetachLastBomb>();
                break;
            case 30011:
                _NewSkill = gameObject.AddComponent<Skill_Active_Singularity>();
                break;
            default:
                // Any other value is logged and adds nothing, so the setup below is skipped.
                Debug.Log("Wrong Index: " + index);
                break;
        }

        if (_NewSkill)
        {
            // The unconverted index is kept here: it names the skill's sprite and decides
            // _isSpecial. Two indexes that convert to the same component can therefore still
            // differ in look and flag.
            _NewSkill._spriteName = index.ToString();
            _NewSkill._value = value;
            _NewSkill._encryptionFloat = encryptionFloat;
            _NewSkill._isSpecial = Util.CardTools.IsSpecial(index);
        }
    }

    private void AddBooster(int playerIndex)
    {
        // Every booster is an instance of this one prefab, parented to the head and placed in its
        // local space according to the card number.
        GameObject _Prefab = Resources.Load<GameObject>("Prefabs/Player/playerBooster2D");

        switch (playerIndex)
        {
            // Paired layouts place two three-quarter-size boosters mirrored about the center line
            // with _isNormalSize false; here they sit at x = +0.12 and −0.12, both at y = −0.78.
            case 10015:
                for (int i = 0; i < 2; i++)
                {
                    GameObject _Booster = Instantiate(_Prefab);
                    // Parenting happens before scale and position are set, so both values are
                    // local to the head.
                    _Booster.transform.parent = transform;
                    _Booster.transform.localScale = new Vector2(0.75f, 0.75f);
                    _Booster.transform.localPosition = new Vector2((i == 0 ? 1 : -1) * 0.12f, -0.78f);
                    _Booster.GetComponent<Snake_Booster>()._isNormalSize = false;
                }
                break;
            // Cards 10014, 10008, 10007 and 10005 get no booster.
            case 10014:
                break;
            case 10013:
                for (int i = 0; i < 2; i++)
                {
                    GameObject _Booster = Instantiate(_Prefab);
                    _Booster.transform.parent = transform;
                    _Booster.transform.localScale = new Vector2(0.75f, 0.75f);
                    _Booster.transform.localPosition = new Vector2((i == 0 ? 1 : -1) * 0.345f, -0.78f);
                    _Booster.GetComponent<Snake_Booster>()._isNormalSize = false;
                }
                break;
            // Single layouts place one full-size booster with _isNormalSize true, mostly centered,
            // with only the y offset changing per card; 10009 is the only one shifted, to x =
            // −0.13.
            case 10012:
                {
                    GameObject _Booster = Instantiate(_Prefab);
                    _Booster.transform.parent = transform;
                    _Booster.transform.localScale = Vector2.one;
                    _Booster.transform.localPosition = new Vector2(0, -0.76f);
                    _Booster.GetComponent<Snake_Booster>()._isNormalSize = true;
                    break;
                }
            case 10011:
                {
                    GameObject _Booster = Instantiate(_Prefab);
                    _Booster.transform.parent = transform;
                    _Booster.transform.localScale = Vector2.one;
                    _Booster.transform.localPosition = new Vector2(0, -0.84f);
                    _Booster.GetComponent<Snake_Booster>()._isNormalSize = true;
                    break;
                }
            case 10010:
                {
                    GameObject _Booster = Instantiate(_Prefab);
                    _Booster.transform.parent = transform;
                    _Booster.transform.localScale = Vector2.one;
                    _Booster.transform.localPosition = new Vector2(0, -0.84f);
                    _Booster.GetComponent<Snake_Booster>()._isNormalSize = true;
                    break;
                }
            case 10009:
                {
                    GameObject _Booster = Instantiate(_Prefab);
                    _Booster.transform.parent = transform;
                    _Booster.transform.localScale = Vector2.one;
                    _Booster.transform.localPosition = new Vector2(-0.13f, -0.84f);
                    _Booster.GetComponent<Snake_Booster>()._isNormalSize = true;
                    break;
                }
            case 10008:
                break;
            case 10007:
                break;
            case 10006:
                // Paired layout at x = ±0.24, with the highest y offset of any card, −0.66.
                for (int i = 0; i < 2; i++)
                {
                    GameObject _Booster = Instantiate(_Prefab);
                    _Booster.transform.parent = transform;
                    _Booster.transform.localScale = new Vector2(0.75f, 0.75f);
                    _Booster.transform.localPosition = new Vector2((i == 0 ? 1 : -1) * 0.24f, -0.66f);
                    _Booster.GetComponent<Snake_Booster>()._isNormalSize = false;
                }
                break;
            case 10005:
                break;
            case 10004:
                {
                    GameObject _Booster = Instantiate(_Prefab);
                    _Booster.transform.parent = transform;
                    _Booster.transform.localScale = Vector2.one;
                    _Booster.transform.localPosition = new Vector2(0, -0.82f);
                    _Booster.GetComponent<Snake_Booster>()._isNormalSize = true;
                    break;
                }
            case 10003:
                {
                    GameObject _Booster = Instantiate(_Prefab);
                    _Booster.transform.parent = transform;
                    _Booster.transform.localScale = Vector2.one;
                    _Booster.transform.localPosition = new Vector2(0, -0.84f);
                    _Booster.GetComponent<Snake_Booster>()._isNormalSize = true;
                    break;
                }
            case 10002:
                {
                    GameObject _Booster = Instantiate(_Prefab);
                    _Booster.transform.parent = transform;
                    _Booster.transform.localScale = Vector2.one;
                    _Booster.transform.localPosition = new Vector2(0, -0.82f);
                    _Booster.GetComponent<Snake_Booster>()._isNormalSize = true;
                    break;
                }
            case 10001:
                {
                    GameObject _Booster = Instantiate(_Prefab);
                    _Booster.transform.parent = transform;
                    _Booster.transform.localScale = Vector2.one;
                    _Booster.transform.localPosition = new Vector2(0, -0.73f);
                    _Booster.GetComponent<Snake_Booster>()._isNormalSize = true;
                    break;
                }
            default:
                // An unknown card number is only logged, and the head gets no booster.
                Debug.Log("Wrong Index: " + playerIndex);
                break;
        }
    }
}
