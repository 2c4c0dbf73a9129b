/*
 * Sets up one reward entry: its background tag style, its icon and object name from a numeric
 * reward type, and its amount label. Types 0 to 5 and 9 to 12 get a fixed name. Any other type
 * only logs a message and keeps the current name.
 */
using UnityEngine;

public class NGUI_Reward : MonoBehaviour {
    public int _rewardType;
    public int _rewardAmount;

    public void SetNormal() {
        transform.Find("reward_Background").GetComponent<UISprite>().spriteName = "common_rewardTag_01";
    }
    public void SetSpecial() {
        transform.Find("reward_Background").GetComponent<UISprite>().spriteName = "common_rewardTag_02";
    }
    public void SetType(int type) {
        _rewardType = type;
        // The icon lookup runs before the switch, so types the switch does not handle still get a
        // sprite name from Util.Other.FindSpriteName.
        transform.Find("reward_Sprite").GetComponent<UISprite>().spriteName = Util.Other.FindSpriteName(_rewardType);
        switch (_rewardType) {
            case 12:
                gameObject.name = "03_brick";
                break;
            case 11:
                gameObject.name = "02_key";
                break;
            case 10:
                gameObject.name = "01_heart";
                break;
            case 9:
                gameObject.name = "19_superCard";
                break;
            case 5:
                gameObject.name = "15_card";
                break;
            case 4:
                gameObject.name = "14_card";
                break;
            case 3:
                gameObject.name = "13_card";
                break;
            case 2:
                gameObject.name = "12_card";
                break;
            case 1:
                gameObject.name = "11_card";
                break;
            case 0:
                gameObject.name = "00_coin";
                break;
            default:
                Debug.Log("Wrong Index: " + type);
                break;
        }
    }
    public void SetAmount(int amount) {
        _rewardAmount = amount;
        // An amount of -1 is shown as INF rather than as a number.
        transform.Find("rewardAmount_Label").GetComponent<UILabel>().text = (_rewardAmount != -1) ? _rewardAmount.ToString() : "INF";
    }
    public void AddAmount(int amount) {
        // The amount is added to the stored value as plain arithmetic, so -1 plus 3 gives 2 and is
        // shown as 2.
        _rewardAmount += amount;
        transform.Find("rewardAmount_Label").GetComponent<UILabel>().text = (_rewardAmount != -1) ? _rewardAmount.ToString() : "INF";
    }
}
