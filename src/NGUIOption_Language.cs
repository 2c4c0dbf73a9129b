/*
 * Language picker that cycles through `OptionManager._languageArray` with wrap-around. It stores
 * each choice in `_languagePreset` and re-renders text 40609 in that language. It changes only the
 * preset, not `OptionManager.Language`.
 */
using UnityEngine;

public class NGUIOption_Language : MonoBehaviour {
	NGUIOption_Label _LabelControl;

	/// <summary>
	/// Position in `_languageArray` of the preset being shown.
	/// </summary>
	int _languageIndex;

	void Awake() {
		_LabelControl = transform.Find("language_Background/set_Label").GetComponent<NGUIOption_Label>();
	}
	/// <summary>
	/// If the current language is not found in the array, the index stays 0.
	/// </summary>
	void Start () {
		for(int i=0;i<OptionManager._languageArray.Length;++i) {
			if(OptionManager.Language == OptionManager._languageArray[i]) {
				_languageIndex = i;
				break;
			}
		}

		// The label starts in the preset language, which can differ from the current one.
		_LabelControl.SetText(40609, 0, OptionManager.Instance._languagePreset);
	}

	/// <summary>
	/// Wraps from 0 to the last entry: with 3 languages, index 0 goes to 2.
	/// </summary>
	public void LeftArrow() {
		_languageIndex -= 1;

		if(_languageIndex < 0) {
			_languageIndex = OptionManager._languageArray.Length - 1;
		}

		OptionManager.Instance._languagePreset = OptionManager._languageArray[_languageIndex];

		SetSwitch();
	}

	/// <summary>
	/// Wraps past the last entry back to 0: with 3 languages, index 2 goes to 0.
	/// </summary>
	public void RightArrow() {
		_languageIndex += 1;

		if(_languageIndex > OptionManager._languageArray.Length-1) {
			_languageIndex = 0;
		}

		OptionManager.Instance._languagePreset = OptionManager._languageArray[_languageIndex];

		SetSwitch();
	}

	void SetSwitch() {
		_LabelControl.SetText(40609, 0, OptionManager.Instance._languagePreset);
	}
}
