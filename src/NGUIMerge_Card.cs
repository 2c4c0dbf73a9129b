/*
 * Tells a tap apart from a long press on a merge card. On press it records the time and world
 * position; on release it acts only if the card has not moved, as it would have during a scroll
 * drag. A short hold sends the card to MergeManager.CardButton, and a longer hold opens an info
 * popup, or the super skill description for a level 9 card.
 */
using UnityEngine;

public class NGUIMerge_Card : MonoBehaviour
{
    private NGUI_Card _NGUICard;


	private void Awake() {
	    _NGUICard = GetComponent<NGUI_Card>();
	}

    /// <summary>
    /// Time.time at the moment of the press, compared against Lib.Bal._InfoTouchTime when the card
    /// is released.
    /// </summary>
    private float _time;

    private Vector2 _Position;

	private void OnPress(bool isPress)
	{
	    // A widget without a Card ignores presses altogether.
	    if (_NGUICard.Card != null)
	    {
	        if (isPress)
	        {
	            _time = Time.time;
	            _Position = transform.position;
	        }

	        else
	        {
	            // A move of 0.005 world units or more means the press was a drag, so the release
	            // does nothing.
	            if (Vector2.Distance(_Position, transform.position) < 0.005f)
	            {
	                if (Time.time - _time < Lib.Bal._InfoTouchTime)
	                {
						MergeManager.Instance.CardButton(_NGUICard.Card);
	                }

	                else
	                {
	                    if (_NGUICard.Card._cardInfoDictionary["level"] == 9)
	                    {
	                        NGUIPopUp_SkillDescription skillDescription =
	                            Util.OtherNGUI.SkillDescription(GameObject.Find("popUp_Panel"));

	                        skillDescription.SetSuperSkill();
	                    }
                        else
                        {
                            Util.OtherNGUI.CardInfoPopUp(GameObject.Find("popUp_Panel"), _NGUICard.Card);
                        }
                        
	                }
	            }
	        }
	    }    
	}
}
