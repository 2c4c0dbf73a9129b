/*
 * Fills an achievement row's name and description labels from one text number, colouring them blue
 * when active and black when not.
 */
using UnityEngine;

public class NGUIAchievements_Achievement_InfoContainer : MonoBehaviour {
	NGUILabel_Localization _NameLabel;
	NGUILabel_Localization _DescriptionLabel;

	void Awake() {
		_NameLabel = transform.Find("name_Label").GetComponent<NGUILabel_Localization>();
		_DescriptionLabel = transform.Find("description_Label").GetComponent<NGUILabel_Localization>();
	}

	/// <summary>
	/// The same `questTextNo` drives both labels. The name uses key 0, and the description appends
	/// `progressText`, which may be empty.
	/// </summary>
	public void SetInfo(bool isActive, int questTextNo, string progressText) {
		if(isActive == true) {
			Color _NormalBlue = new Color32(36, 70, 113, 255);

			_NameLabel.color = _NormalBlue;
			_DescriptionLabel.color = _NormalBlue;
		}
		else {
			_NameLabel.color = Color.black;
			_DescriptionLabel.color = Color.black;
		}
		
		_NameLabel.SetTextNo(questTextNo, 0);
		_DescriptionLabel.SetAchievementDescription(questTextNo, progressText);
	}
}
