/*
 * Passes a chosen card to the NGUI_CardInfoContainer on the cardInfo_Container child, which Awake
 * looks up once.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class NGUISelect_SelectPanel : MonoBehaviour
{
 	private NGUI_CardInfoContainer _CardContainer;

	private void Awake()
	{
		_CardContainer = transform.Find("cardInfo_Container").GetComponent<NGUI_CardInfoContainer>();
	}
	
	public void ShowInfo(Card card)
	{
		_CardContainer.ShowCardInfo(card);
	}
}
