/*
 * Base manager for the game scenes. It holds the player, the sub-managers, the static pause flag,
 * play state and timer, and sends pause and scene loading through NGUI components. PauseButton
 * opens the pause popup only when the active scene's checks allow it, and regaining application
 * focus calls it without a fade.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Cached instance for Instance, found in the scene or created on a new GameObject on first
    /// access.
    /// </summary>
    private static GameManager _Manager = null;

	[HideInInspector]
	public   Snake_Body_Head     _Player;
    [HideInInspector]
    public GameManager_Input _InputManager;
    [HideInInspector]
    public GameManager_Pool _PoolManager;
    [HideInInspector]
    public GameManager_Event _EventManager;
    [HideInInspector]
    public GameManager_Item _ItemManager;
    [HideInInspector]
    public GameManager_Enemy _EnemyManager;

    // OTHER PROTECTED
    protected NGUILoad_SceneLoad _SceneLoad;
    protected NGUIGame_Pause _Pause;
    /// <summary>
    /// Play-time value after which the next forced collection runs; ClassicManager.Update moves it
    /// forward.
    /// </summary>
    protected float _garbageCollectTimer;

    // ATRIBUTE
    public static bool _isPause = false;
    public bool _isInteractionOn = true;
    public bool _isPlaying = true;
    public ObscuredFloat _timer = 0;
    [HideInInspector]
    public Color _PlayerColor = (Color)new Color32(0, 239, 221, 255);

    public static GameManager Instance
    {
        get
        {
            if (_Manager == null)
            {
                _Manager = FindObjectOfType(typeof(GameManager)) as GameManager;
                if (_Manager == null)
                {
                    GameObject container = new GameObject("gameManager");
                    _Manager = container.AddComponent<GameManager>();
                }
            }
            return _Manager;
        }
    }
    /// <summary>
    /// Does nothing on the first play. The build index is cast to SceneIndex, so the enum has to
    /// follow build order. Classic and roulette need _isPlaying, mission needs
    /// ChallengeManager_Mission.InMission, and each also needs a living player and no active pause.
    /// </summary>
    public void PauseButton(bool fadeEffect)
    {
        if (!TitleManager._firstPlay)
        {
            SceneIndex _sceneIndex = (SceneIndex)SceneManager.GetActiveScene().buildIndex;
            switch (_sceneIndex)
            {
                case SceneIndex.CLASSIC:
                    {
                        if (_isPlaying && _Player && !_isPause)
                        {
                            _Pause.StartPause(fadeEffect);
                        }
                        break;
                    }
                case SceneIndex.MISSION:
                    {
                        if (ChallengeManager_Mission.InMission && _Player && !_isPause)
                        {
                            _Pause.StartPause(fadeEffect);
                        }
                        break;
                    }
                case SceneIndex.ROULETTE:
                    {
                        if (_isPlaying && _Player && !_isPause)
                        {
                            _Pause.StartPause(fadeEffect);
                        }
                        break;
                    }
                // Other scenes are never paused here.
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// These forward to _SceneLoad, which this class never assigns; ClassicManager sets it in
    /// Start, so a call before that finds it unset.
    /// </summary>
    public void LoadScene(int sceneIndex)
    {
        _SceneLoad.LoadWithBlack(sceneIndex);
    }
    public void LoadSceneWithBar(int sceneIndex)
    {
        _SceneLoad.LoadWithBar(sceneIndex);
    }
    public void LoadSceneWithBar(int sceneIndex, float delay)
    {
        _SceneLoad.LoadWithBar(sceneIndex, delay);
    }

    #region UnityEngine
    /// <summary>
    /// Regaining focus pauses without a fade, so play does not carry on by itself when the app
    /// comes back; PauseButton's checks decide whether the pause opens.
    /// </summary>
    private void OnApplicationFocus(bool hasFocus)
    {
        if (hasFocus)
        {
            PauseButton(false);
        }
    }
    #endregion
}
