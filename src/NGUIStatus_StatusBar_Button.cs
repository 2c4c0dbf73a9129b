/*
 * A status bar button that swaps its sprite and plays a sound on press, and on click passes its
 * _buttonIndex to the parent status bar.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NGUIStatus_StatusBar_Button : MonoBehaviour
{
    public int _buttonIndex;
    UISprite _Sprite;

    void Awake()
    {
        _Sprite = GetComponentInChildren<UISprite>();
    }

    void Start()
    {
        // Hidden on first play and in the store scene, where the bar's Button would ignore it
        // anyway.
        if(TitleManager._firstPlay)
        {
            gameObject.SetActive(false);
        }
        else if(SceneManager.GetActiveScene().buildIndex == Lib.Scn._08Store)
        {
            gameObject.SetActive(false);
        }        
    }

    public void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            AudioManager.Instance.PlayClip(Lib.Aud._buttonIndex, Lib.Aud._button);
            _Sprite.spriteName = "common_statusBarBtn_on";
        }
        else
            _Sprite.spriteName = "common_statusBarBtn_off";
    }

    public void OnClick()
    {
        // In test builds the key button shows a story text popup instead, and only when
        // popUp_Panel is empty, so repeated clicks do not stack popups.
        if(DataManager.BuildMode == Lib.Enum.BuildMode.Test && name == "key_Button")
        {
            if (GameObject.Find("popUp_Panel").transform.childCount == 0)
            {                
                NGUIPopUp_StoryText _Pop = Util.GameNGUI.StoryText(GameObject.Find("popUp_Panel"));
                _Pop.SetText(50106);
            }
            return;
        }

        GetComponentInParent<NGUIStatus_StatusBar>().Button(_buttonIndex);
    }
}
