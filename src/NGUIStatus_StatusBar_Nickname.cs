/*
 * Shows the player's name on a status-bar label and opens a name-entry keyboard when clicked.
 * Start picks the backend from DataManager.ServerDeveloper. If the user ID or nickname is not set
 * yet, it shows text 50110 and waits until the name is set, then switches to the default font and
 * displays the name. OnClick shows text 50106 in a story popup while the server is off. Otherwise
 * it opens a keyboard popup with a NGUIPopUp_Keyboard_Nickname component, but only while the name
 * is still unset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NGUIStatus_StatusBar_Nickname : MonoBehaviour
{
	IEnumerator Start()
	{
		NGUILabel_Localization NicknameLabel = (NGUILabel_Localization) gameObject.GetComponent(typeof(NGUILabel_Localization));
		if(DataManager.ServerDeveloper == Lib.Enum.ServerDeveloper.Solravio)
		{
			if(PlayerInfo_Solravio.IsUserID == false)
			{
				NicknameLabel.SetTextNo (50110);
				// The coroutine stays suspended here until the name arrives, so the label updates
				// by itself without another call.
				yield return new WaitUntil (() => PlayerInfo_Solravio.IsUserID == true);
			}
			NicknameLabel.SetDefaultFont ();
			NicknameLabel.b_changeFont = false;
			NicknameLabel.SetText (PlayerInfo_Solravio.UserID);		
		}
		else if (DataManager.ServerDeveloper == Lib.Enum.ServerDeveloper.Talnerix)
		{
			if(PlayerInfo_Talnerix.IsNickname == false)
			{
				NicknameLabel.SetTextNo (50110);
				yield return new WaitUntil (() => PlayerInfo_Talnerix.IsNickname == true);
			}
			NicknameLabel.SetDefaultFont ();
			NicknameLabel.b_changeFont = false;
			NicknameLabel.SetText (PlayerInfo_Talnerix.Nickname);		
		}
	}

	void OnClick ()
	{
		if(DataManager.IsServerOn == false)
		{
			NGUIPopUp_StoryText storyText = Util.GameNGUI.StoryText (GameObject.Find ("popUp_Panel"));
			storyText.SetText (50106);
		}
		else
		{
			GameObject popUpPanel = GameObject.Find("popUp_Panel");
			// A popUp_Panel with children means a popup is already open, so the click opens
			// nothing more.
			if (popUpPanel.transform.childCount == 0)
			{
				NGUIPopUp_Keyboard popUp_Keyboard;
				if (DataManager.ServerDeveloper == Lib.Enum.ServerDeveloper.Solravio)
				{
					if (PlayerInfo_Solravio.IsUserID == false)
					{
						popUp_Keyboard = Util.OtherNGUI.KeyboardPopUp (GameObject.Find ("popUp_Panel"));
						popUp_Keyboard.gameObject.AddComponent<NGUIPopUp_Keyboard_Nickname>();
					}
				}
				else if (DataManager.ServerDeveloper == Lib.Enum.ServerDeveloper.Talnerix)
				{
					if(PlayerInfo_Talnerix.IsNickname == false)	
					{
						popUp_Keyboard = Util.OtherNGUI.KeyboardPopUp (GameObject.Find ("popUp_Panel"));
						popUp_Keyboard.gameObject.AddComponent<NGUIPopUp_Keyboard_Nickname>();
					}
				}	
			}
		}
	}
}
