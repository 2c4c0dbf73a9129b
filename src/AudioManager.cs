/*
 * Plays background music and sound effects through one persistent object. Awake and Instance keep
 * a single instance that survives scene loads. Start loads the clips and creates a looping music
 * source and a pool of five effect sources. Music calls start coroutines that fade the current
 * track out before switching. Effect calls reuse an idle pooled source or grow the pool. Each
 * public call first checks OptionManager.Music or Sfx and does nothing when that option is off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AudioManager : MonoBehaviour {

	private static AudioManager _Manager;

	public AudioSource _BGMSource;
	private GameObject _SourceContainer;
	private List<AudioSource> _SourceList;

	private AudioClip _titleClip;
	/// <summary>
	/// Holds every clip under AudioClips/Sounds; the int indices passed to PlayClip index into this
	/// array.
	/// </summary>
	private AudioClip[] _ClipArray;

	/// <summary>
	/// Clip indices by name; the values are Lib.Aud's indices into the clips from AudioClips/Sounds.
	/// </summary>
	public enum AudioName {
		ButtonNormal_Clip	= Lib.Aud._buttonIndex,
		CardPackOpen_Clip	= Lib.Aud._cardWrapOffIndex,
		CardOpen_1_Clip		= Lib.Aud._cardGetIndex,
		CardOpen_5_Clip		= Lib.Aud._cardsGetIndex
	}

	/// <summary>
	/// Skill clip indices, also Lib.Aud's.
	/// </summary>
	public enum Clip {
		Invincible	= Lib.Aud._invincibleIndex,
		Missile		= Lib.Aud._missileIndex,
		Emp			= Lib.Aud._empIndex,
		Slow		= Lib.Aud._slowIndex
	}

	private void Awake () {

		// The first instance is kept across scenes, and any later duplicate destroys its own
		// object.
		if (_Manager == null) {
			DontDestroyOnLoad (gameObject);
			_Manager = this;
		}
		else if (_Manager != this) {
			Destroy (gameObject);
		}
	}

	public static AudioManager Instance {
		get {
			// Finds an existing instance in the scene, or creates one on a new object when none
			// exists.
			if (_Manager == null) {
				_Manager = FindObjectOfType (typeof (AudioManager)) as AudioManager;

				if (_Manager == null) {
					GameObject _GameObject = new GameObject ("audioManager");
					_Manager = _GameObject.AddComponent <AudioManager> ();
				}
			}

			return _Manager;
		}
	}

	/// <summary>
	/// This must run before PlayClip or the music calls, since they use the clip array, the pool
	/// and the music source built here.
	/// </summary>
	private void Start () {

		_titleClip = Resources.Load<AudioClip> ("AudioClips/BGM/80_arcadeFunk");
		_ClipArray = Resources.LoadAll<AudioClip> ("AudioClips/Sounds");

		#region BGM
		GameObject _BGMObject = new GameObject ("bgmAudioSource");
		_BGMObject.transform.parent = transform;
		_BGMSource = _BGMObject.AddComponent <AudioSource>();
		_BGMSource.loop = true;
		#endregion

		#region Source Pool
		_SourceContainer = new GameObject ("sourceContainer");
		_SourceContainer.transform.parent = transform;
		_SourceList = new List <AudioSource> ();
		for (int i = 0; i < 5; i++) {
			SourcePool ();
		}
		#endregion
	}

	/// <summary>
	/// 게임 BGM 재생: 스트링 타입
	/// </summary>
	public void PlayGameBGM ( string clipName ) {

		if (OptionManager.Music) {

			StartCoroutine (PlayGameBGMSequence (clipName));
		}
	}

	/// <summary>
	/// 게임 BGM 재생: 스트링 타입
	/// </summary>
	private IEnumerator PlayGameBGMSequence ( string clipName ) {

		// If the same track is already playing, neither branch runs. For a different track, volume
		// drops by Time.deltaTime each frame, about 1 per second, so from 0.5 it fades for roughly
		// half a second before the switch.
		if (_BGMSource.isPlaying && _BGMSource.clip.name != clipName) {
			while (_BGMSource.volume > 0) {
				_BGMSource.volume -= Time.deltaTime;
				yield return null;
			}
			_BGMSource.Stop ();

			if (clipName == "80_arcadeFunk") {
				_BGMSource.clip = _titleClip;
			}
			else {
				_BGMSource.clip = Resources.Load<AudioClip> ("AudioClips/BGM/" + clipName);
			}

			_BGMSource.volume = Lib.Aud._bgm;
			_BGMSource.Play ();
		}
		else if (!_BGMSource.isPlaying) {

			if (clipName == "80_arcadeFunk") {
				_BGMSource.clip = _titleClip;
			}
			else {
				_BGMSource.clip = Resources.Load<AudioClip> ("AudioClips/BGM/" + clipName);
			}

			_BGMSource.volume = Lib.Aud._bgm;
			_BGMSource.Play ();
		}
	}

	/// <summary>
	/// 게임 BGM 재생: 오디오클립 타입
	/// </summary>
	public void PlayGameBGM ( AudioClip audioClip ) {

		if (OptionManager.Music) {

			StartCoroutine (PlayGameBGMSequence (audioClip));
		}
	}

	/// <summary>
	/// 게임 BGM 재생: 오디오클립 타입
	/// </summary>
	private IEnumerator PlayGameBGMSequence ( AudioClip audioClip ) {

		if (_BGMSource.isPlaying && _BGMSource.clip.name != audioClip.name) {
			while (_BGMSource.volume > 0) {
				// This overload fades at 0.15 per second, so from 0.6 the fade lasts about four
				// seconds.
				_BGMSource.volume -= 0.15f * Time.deltaTime;
				yield return null;
			}
			_BGMSource.Stop ();
			_BGMSource.clip = audioClip;

			_BGMSource.volume = Lib.Aud._bgm;
			_BGMSource.Play ();
		}
		else if (!_BGMSource.isPlaying) {
			_BGMSource.clip = audioClip;

			_BGMSource.volume = Lib.Aud._bgm;
			_BGMSource.Play ();
		}
	}

	/// <summary>
	/// 게임 BGM 스탑
	/// </summary>
	public void StopBGM () {

		if (OptionManager.Music) {

			StartCoroutine (StopBGMSequence ());
		}
	}

	/// <summary>
	/// 게임 BGM 스탑
	/// </summary>
	private IEnumerator StopBGMSequence () {

		if (_BGMSource.isPlaying) {
			while (_BGMSource.volume > 0) {
				_BGMSource.volume -= Time.deltaTime;
				yield return null;
			}
		}
		_BGMSource.Stop ();
	}

	/// <summary>
	/// 게임 BGM 볼륨 변경
	/// </summary>
	public void ChangeBGMVolume ( float volume ) {

		if (OptionManager.Music) {

			StartCoroutine (ChangeBGMVolumeSequence (volume));
		}
	}

	/// <summary>
	/// 게임 BGM 볼륨 변경
	/// </summary>
	private IEnumerator ChangeBGMVolumeSequence ( float volume ) {

		// Only a playing track is changed. The volume steps toward the target at about 1 per
		// second and is then set exactly, because the last step overshoots.
		if (_BGMSource.isPlaying) {
			if (_BGMSource.volume > volume) {
				while (_BGMSource.volume > volume) {
					_BGMSource.volume -= Time.deltaTime;
					yield return null;
				}
				_BGMSource.volume = volume;
			}
			else {
				while (_BGMSource.volume < volume) {
					_BGMSource.volume += Time.deltaTime;
					yield return null;
				}
				_BGMSource.volume = volume;
			}
		}
	}

	/// <summary>
	/// 게임 효과음 재생
	/// </summary>
	public void PlayClip ( int clipIndex, float volume = 1f ) {

		if (OptionManager.Sfx) {
			
			// Takes the first idle source; if all are busy, a new one is added, so the pool only
			// grows.
			for (int i = 0; i < _SourceList.Count; i++) {
				if (!_SourceList [i].isPlaying) {
					_SourceList [i].clip = _ClipArray [clipIndex];
					_SourceList [i].volume = Mathf.Clamp01 (volume);
					_SourceList [i].Play ();
					return;
				}
			}
			AudioSource _AudioSource = SourcePool ();
			_AudioSource.clip = _ClipArray [clipIndex];
			_AudioSource.volume = Mathf.Clamp01 (volume);
			_AudioSource.Play ();
		}
	}

	/// <summary>
	/// 게임 효과음 재생: 딜레이 추가 버전
	/// </summary>
	public void PlayClip ( int clipIndex, float volume, float delay ) {

		if (OptionManager.Sfx) {
			for (int i = 0; i < _SourceList.Count; i++) {
				if (!_SourceList [i].isPlaying) {
					_SourceList [i].clip = _ClipArray [clipIndex];
					_SourceList [i].volume = Mathf.Clamp01 (volume);
					_SourceList [i].Play ();
					return;
				}
				else {
					// Skips the request when a source already playing the same clip started less
					// than delay seconds ago, e.g. delay 0.1 with that clip 0.05 s in. Only
					// sources before the first idle one are checked.
					if (_SourceList [i].clip.name == _ClipArray [clipIndex].name && _SourceList [i].time < delay) {
						return;
					}
				}
			}
			AudioSource _AudioSource = SourcePool ();
			_AudioSource.clip = _ClipArray [clipIndex];
			_AudioSource.volume = Mathf.Clamp01 (volume);
			_AudioSource.Play ();
		}
	}

	#region Source Pool
	private AudioSource SourcePool () {

		// Names run soundSource0, soundSource1 and so on, taken from the list count before adding.
		GameObject _GameObject = new GameObject ("soundSource" + _SourceList.Count);
		_GameObject.transform.parent = _SourceContainer.transform;
		AudioSource _Source = _GameObject.AddComponent <AudioSource> ();
		_Source.playOnAwake = false;

		_SourceList.Add (_Source);
		return _Source;
	}
	#endregion
}

/// <summary>
/// Clip indices of the event pillars (Pillar_Control): they fade out as an event zone opens and back
/// in as it closes.
/// </summary>
public enum Audio {
	Section3_Cube_FadeOut	= Lib.Aud._eventOpenIndex,
	Section3_Cube_FadeIn	= Lib.Aud._eventCloseIndex
}
