/*
 * Shows a coin counter that climbs toward ClassicManager.Instance._coins over physics steps
 * instead of jumping, pinned near the top-left of the UI camera's view.
 */
using UnityEngine;

public class NGUIClassic_Coin : MonoBehaviour
{
	private int _coin;
	private UILabel _Label;
	private string _coinText;
	
	private void Awake()
	{
		_Label = GetComponent<UILabel>();
	}
	
	private void Start()
	{		
		_coinText = Util.Other.FindText(DataManager.TextNodeList, "NO", 40124, OptionManager.Language);
		
		// Viewport (0,1) is the top-left corner of the camera rendering layer 5; in the parent's
		// local space the label goes 95 units below that edge, with x fixed at -600.
		Vector2 pos = NGUITools.FindCameraForLayer(5).ViewportToWorldPoint(new Vector2(0, 1));
		pos = transform.parent.InverseTransformPoint(pos);
		pos.x = -600;
		pos.y -= 95;
		transform.localPosition = pos;
		
		_Label.text = _coinText + ": " + _coin.ToString();
	}
	
	private void FixedUpdate()
	{
		// Each tick adds 1, 11 or 111 depending on the gap: with a gap of 500, the increment
		// leaves 499 > 100, so 10 more are added, for 11. A falling total snaps straight down.
		if (_coin < (int)ClassicManager.Instance._coins)
		{
			_coin++;
			
			if ((int)ClassicManager.Instance._coins - _coin > 100)
			{
				_coin += 10;
			}
			
			if ((int)ClassicManager.Instance._coins - _coin > 1000)
			{
				_coin += 100;
			}
			
			_Label.text = _coinText + ": " + _coin.ToString();
		}
		else if (_coin > (int)ClassicManager.Instance._coins)
		{
			_coin = (int)ClassicManager.Instance._coins;
			_Label.text = _coinText + ": " + _coin.ToString();
		}
	}
}
