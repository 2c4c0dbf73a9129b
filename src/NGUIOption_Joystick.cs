/*
 * Cycles the stored joystick setting through the values 0 to 2 and shows a matching localized
 * label. The arrow buttons call the left and right steps, and each step writes the new value back
 * to the option manager.
 */
using UnityEngine;

public class NGUIOption_Joystick : MonoBehaviour {
	private NGUIOption_Label _SetLabel;
	private int _joystickIndex;

	private void Awake () {
		_SetLabel = transform.Find ("joystick_Background/set_Label").GetComponent<NGUIOption_Label>();
	}

	private void Start () {
		_joystickIndex = OptionManager.Joystick;
		SetSwitch ();
	}
	
	public void LeftArrow () {
		_joystickIndex--;
		// Wraps around, so stepping left from 0 gives 2.
		if (_joystickIndex < 0) { _joystickIndex = 2; }
		OptionManager.Joystick = _joystickIndex;
		SetSwitch ();
	}
	
	public void RightArrow () {
		_joystickIndex++;
		if (_joystickIndex > 2) { _joystickIndex = 0; }
		OptionManager.Joystick = _joystickIndex;;
		SetSwitch ();
	}
	
	/// <summary>
	/// Reads the stored setting rather than the local index, so any value other than 0 or 1 shows
	/// the third label.
	/// </summary>
	private void SetSwitch () {
		if (OptionManager.Joystick == 0) {
			_SetLabel.SetText(40607);
		} else if (OptionManager.Joystick == 1) {
			_SetLabel.SetText(40608);
		} else {
			_SetLabel.SetText(40614);
		}
	}
}
