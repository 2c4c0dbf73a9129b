/*
 * Drives one drifting background bubble sprite. Start picks a random depth of 0 to 4 once. That
 * depth sets the scale, and on every cycle the drift speed and peak alpha, so a higher depth gives
 * a larger, faster and more opaque bubble. Start then loops forever: place the bubble at a random
 * point in a disc sized by the active scene, fade in, hold three seconds, fade out, repeat.
 * SetCurrentColor runs alongside and writes _CurrentColor, which the fade loops read every frame,
 * while FixedUpdate moves the bubble only while its sprite alpha is above zero.
 */
using UnityEngine;
using System.Collections;

public class Bubble_Control : MonoBehaviour 
{

	// Private Field
	private int _depth;		//	image start size depending on depth
	/// <summary>
	/// Units per second along _Dir, rerolled from SetSpeed at the start of each cycle.
	/// </summary>
	private float _speed;
	private float _alpha;
	/// <summary>
	/// A random point inside the unit circle, so its length is below 1 and further scales the real
	/// speed; rerolled each cycle.
	/// </summary>
	private Vector2 _Dir;

	/// <summary>
	/// Base tint written by SetCurrentColor; the fade loops replace its alpha before applying it.
	/// </summary>
	private Color _CurrentColor;
	private SpriteRenderer _Sprite;

	private void Awake()
	{
		_Sprite = GetComponent<SpriteRenderer>();
	}

	private IEnumerator Start()
	{
		// ---------- SetDepth Fuction ----------
		_depth = Random.Range(0, 5);
		// The integer Random.Range excludes its upper bound, so _depth is 0 to 4, matching every
		// case of SetScale, SetSpeed and SetAlpha; it never changes afterwards.
		SetScale(_depth);

		// ----------Transition----------
		float _currentAlpha = 0;
		float _timer = 0;
		// StartCoroutine runs SetCurrentColor up to its first yield or its end before returning,
		// so _CurrentColor is already set when it is copied below; in the Game scene it holds the
		// first palette entry.
		StartCoroutine(SetCurrentColor());
		Color _Color = _CurrentColor;
		// Start fully transparent, so the bubble is invisible and, through FixedUpdate's alpha
		// check, does not move before its first fade-in.
		_Color.a = 0;
		_Sprite.color = _Color;

		while(true)
		{
			// Only the hold timer is reset; _currentAlpha carries over from the previous fade-out,
			// which leaves it at or just below zero.
			_timer = 0;
			
			_speed = SetSpeed(_depth);
			_alpha = SetAlpha(_depth);
			_Dir = Random.insideUnitCircle;

			// ---------- SetPosition Function ----------
			if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == (int) Lib.Scene.TeamSelect)
			{
				// Spawn radius depends on the scene: 18 for TeamSelect, 30 for EventSelect and
				// 22.5 for any other scene.
				transform.position = Random.insideUnitCircle * 18;
			}

			else if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == (int) Lib.Scene.EventSelect)
			{
				transform.position = Random.insideUnitCircle * 30;
			}

			else 
			{
				transform.position = Random.insideUnitCircle * 22.5f;
			}


			yield return Coroutine.WaitForSecondsInPlay(0, 5);

			// Fade in at 0.1 alpha per second, so a peak of 0.15 takes about 1.5 seconds; a peak
			// of 0, possible at depth 0, can skip this loop.
			while(_currentAlpha < _alpha)
			{
				_currentAlpha += 0.1f * Time.deltaTime;
				_Color = _CurrentColor;
				_Color.a = _currentAlpha;
				_Sprite.color = _Color;
				yield return 0;
			}

			// Hold the peak for three seconds, re-reading _CurrentColor each frame so palette
			// blends from SetCurrentColor still show.
			while(_timer < 3)
			{
				_timer += Time.deltaTime;
				_Color = _CurrentColor;
				_Color.a = _currentAlpha;
				_Sprite.color = _Color;
				yield return 0;
			}

			// Fade out at the same rate; once alpha reaches zero or less, FixedUpdate stops moving
			// the bubble until the next fade-in.
			while(_currentAlpha > 0)
			{
				_currentAlpha -= 0.1f * Time.deltaTime;
				_Color = _CurrentColor;
				_Color.a = _currentAlpha;
				_Sprite.color = _Color;
				yield return 0;
			}

			yield return 0;
		}
	}

	private void FixedUpdate()
	{
		if(_Sprite.color.a > 0)
		{
			// The Vector2 cast drops z, and assigning the sum back to position sets z to 0.
			transform.position = (Vector2)transform.position + _Dir * _speed * Time.fixedDeltaTime;
		}
	}

	// Color Set Function
	private IEnumerator SetCurrentColor()
	{
		// ----------Classic In Game----------
		if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == (int) Lib.Scene.Game)
		{	
			// Heavy Color Array
			string[] _heavyHexArray = 

			{"#EC5300",
			 "#DB6B7A",
			 "#26646E",
			 "#60363C",
			 "#032A1C"};

			// Light Color Array
			string[] _lightHexArray = 

			{"#F7B52C",
			 "#EA94A2",
			 "#7CB8C3",
			 "#DC5B6D",
			 "#1AAD7A"};

			// In the Game scene, depths below 3 use the heavy palette and depths 3 to 4 the light
			// one, starting at entry 0.
			float _time = 0;
			
			if(_depth < 3)
				_CurrentColor = HexToColor(_heavyHexArray[0]);
			else
				_CurrentColor = HexToColor(_lightHexArray[0]);
			
			Color _PrevColor = _CurrentColor;
			
			// For i = 1 to 4, wait until the score passes ClassicManager._scoreProgressArray[i-1],
			// then blend toward entry i over about two seconds, since _time grows by 0.5 per
			// second up to 1.
			for(int i = 1; i < 5; ++i)
			{
				yield return new WaitUntil(() => ClassicManager.Instance._score > ClassicManager._scoreProgressArray[(i-1)]);
				Color _NextColor;
				
				if(_depth < 3)
					_NextColor = HexToColor(_heavyHexArray[i]);
				else
					_NextColor = HexToColor(_lightHexArray[i]);
				
				while(_time < 1)
				{
					// The lerp uses _time before it advances, so the last blend uses a factor
					// below 1 and stops just short of _NextColor; _PrevColor then starts the next
					// step from that value.
					_CurrentColor = Color.Lerp(_PrevColor, _NextColor, _time);
					_time += 0.5f * Time.deltaTime;
					yield return Coroutine.WaitPause;
				}
				
				_time = 0;
				_PrevColor = _CurrentColor;
			}
		}


		// ---------- TeamSelect ----------
		else if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == (int) Lib.Scene.TeamSelect)
		{
			// Other scenes set one fixed tint by depth group and finish at once, with no waiting
			// on score.
			if(_depth < 3)
				_CurrentColor = HexToColor("#E4CFD6");
			else
				_CurrentColor = HexToColor("#E1D8DB");
		}


		// ---------- BossRaid ----------
		else if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == (int) Lib.Scene.BossRaid)
		{
			if(_depth < 3)
				_CurrentColor = HexToColor("#EC5300");
			else
				_CurrentColor = HexToColor("#F7B52C");
		}


		// ---------- EventSelect ----------
		else if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == (int) Lib.Scene.EventSelect)
		{
			if(_depth < 3)
				_CurrentColor = HexToColor("#E65353");
			else
				_CurrentColor = HexToColor("#E66565");
		}



		// A scene that matches no branch leaves _CurrentColor at its default value, which the fade
		// loops show as black.
		yield break;
	}

	// Speed Set Function
	private float SetSpeed(int depth)
	{
		// Each depth has a speed band 0.2 wide, overlapping the next band by 0.1; a depth outside
		// 0 to 4 logs and returns 0, so the bubble would not move.
		switch(depth)
		{
			case(4): 
				return Random.Range(0.8f, 1);
			
			case(3):
				return Random.Range(0.7f, 0.9f);

			case(2):
				return Random.Range(0.6f, 0.8f);

			case(1):
				return Random.Range(0.5f, 0.7f);

			case(0):
				return Random.Range(0.4f, 0.6f);

			default: 
				Debug.Log("Wrong Index: " + depth);
				return 0;

		}
	}

	// Alpha Set Function
	private float SetAlpha(int depth)
	{
		// Peak-alpha bands are 0.1 wide and rise by 0.025 per depth step; depth 0 can draw 0,
		// which gives an invisible cycle.
		switch(depth)
		{
			case(4): 
				return Random.Range(0.1f, 0.2f);
			
			case(3):
				return Random.Range(0.075f, 0.175f);

			case(2):
				return Random.Range(0.05f, 0.15f);

			case(1):
				return Random.Range(0.025f, 0.125f);

			case(0):
				return Random.Range(0.0f, 0.1f);

			default: 
				Debug.Log("Wrong Index: " + depth);
				return 0;
		}
	}

	// Scale Set Function
	private void SetScale(int depth)
	{
		// Scale grows by 0.025 per depth step, from 0.15 to 0.25; an out-of-range depth only logs
		// and leaves the scale as it was.
		switch(depth)
		{
			case(4):
				transform.localScale = new Vector2(0.25f, 0.25f);
				break;

			case(3):
				transform.localScale = new Vector2(0.225f, 0.225f);
				break;

			case(2):
				transform.localScale = new Vector2(0.2f, 0.2f);
				break;

			case(1):
				transform.localScale = new Vector2(0.175f, 0.175f);
				break;

			case(0):
				transform.localScale = new Vector2(0.15f, 0.15f);
				break;

			default: 
				Debug.Log("Wrong Index: " + depth);
				break;
		}
	}

	private Color HexToColor(string hex)
	{
		Color _Color;
		// Parses an HTML-style "#RRGGBB" string into a Color with full alpha.
		ColorUtility.TryParseHtmlString(hex, out _Color);
		return _Color;
	}

}
