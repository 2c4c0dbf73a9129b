/*
 * A skill that drops the snake's last body segment as a bomb and spawns extra bombs at that spot.
 * Update fills _reloadTimer toward _reloadTime and publishes the fraction in _reloadPer for the
 * button. Activate is wired to the skill button by SetButton. It fires only when the skill is
 * active, fully reloaded and unpaused, and the last segment carries a Snake_Bomb. When special, a
 * second wave follows after a delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.SceneManagement;

public class Skill_Active_DetachLastBomb : Skill
{
	private Snake_Body_Head		_Head;

	private Snake_Body_Joint	_Joint;
	private Snake_Bomb          _Bomb;



	void Awake()
	{
		_Head = GameManager.Instance._Player;
	}

	void Start()
	{
		_reloadTime = Lib.Bal._detachCool;
		_reloadTimer = Lib.Bal._detachCool;

		SetButton();
	}

	void Update()
	{
		if (_reloadTimer < _reloadTime)
		{
			if (!GameManager._isPause)
            {
				_reloadTimer += Time.deltaTime;
            }

			// In Section3 outside a mission both increments apply, so reload runs three times as
			// fast.
			if (!GameManager._isPause && SceneManager.GetActiveScene().buildIndex == (int)Util.Scene.Section3 && !ChallengeManager_Mission.InMission)
            {
				_reloadTimer += Time.deltaTime * 2f;
            }
		}
		else
		{
			_reloadTimer = _reloadTime;
		}

		_reloadPer = _reloadTimer / _reloadTime;
	}





	public void Activate()
	{
		if (!_isActive)
			return;

		// The timer resets only when a bomb was found, so a press with no bomb costs nothing.
		if (_reloadTimer >= _reloadTime && !GameManager._isPause)
		{
			if (_Head._BodyList.Count != 0)
			{
				_Joint = (Snake_Body_Joint)_Head._BodyList[_Head._BodyList.Count - 1];
				_Bomb = _Joint.GetComponent<Snake_Bomb>();

				if (_Bomb != null)
				{
					CreateBombs(_Bomb.transform.position, Random.Range(1f, 1.5f));

					if (_isSpecial)
                    {
						StartCoroutine(ExtraDetach(_Bomb.transform.position));
					}

					_Bomb.TailDetach(1f, 1.5f);
					_Joint.enabled = false;

					_reloadTimer = 0f;
				}
			}
		}
	}

	private void CreateBombs(Vector2 position, float bombSpeed)
    {
		// The count is the rounded difference minus one. For example, 4.2 − 0.2 rounds to 4 and
		// creates 3 bombs, while a difference of 1 or less creates none.
		for (int i = 0; i < Mathf.RoundToInt(_value - _encryptionFloat) - 1; i++)
		{
			Util.CreateObject.Bomb(position, bombSpeed, _Head._blastRadius, _Head._blastDamage);
		}
	}

	private IEnumerator ExtraDetach(Vector2 position)
    {
		yield return Coroutine.WaitForSecondsInPlay(Lib.Bal._specialDetachTime);

		CreateBombs(position, Random.Range(1.25f, 1.75f));

		yield break;
	}

	private void SetButton()
	{
		NGUIGame_SkillButton button = GameObject.Find("skill_Widget").GetComponent<NGUIGame_SkillButton>();
		// The method is bound by its name string, so renaming Activate breaks the button.
		EventDelegate Delegate = new EventDelegate(this, "Activate");

		button.ActiveSkill(this, Delegate);
	}
}
