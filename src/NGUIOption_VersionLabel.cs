using UnityEngine;

public class NGUIOption_VersionLabel : MonoBehaviour {
	void Start () {
		transform.Find("version_Label").GetComponent<NGUILabel_Localization>().SetText("v 1.23");
		transform.Find("copyright_Label").GetComponent<NGUILabel_Localization>().SetText("Copyright (c) 2017 PrilaLix Co., Ltd & GarneTix GmbH. ALL RIGHT RESERVED.");
	}
}
