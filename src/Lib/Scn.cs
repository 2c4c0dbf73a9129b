//	Define the Scene Infos
namespace Lib {
	public class Scn {
		/// <summary>
		/// Build-settings scene indices; they must match the scene order in the build list.
		/// </summary>
		public const		int		_00Logo				= 0;
		public const		int		_01Title			= 1;
		public const		int		_02ClassicSelect	= 2;
		public const		int		_03ClassicPlay		= 3;
		public const		int		_04ChallengeSelect	= 4;
		public const		int		_05ChallengePlay	= 5;
		public const		int		_06Card				= 6;
		public const		int		_07Merge			= 7;
		public const		int		_08Store			= 8;
		public const		int		_09Setting			= 9;
		public const		int		_10Achievements		= 10;
		public const		int		_11TutorialPlay		= 11;
		public const		int		_12InvasionSelect	= 12;
		public const		int		_13InvasionPlay		= 13;
		/// <summary>
		/// Debug takes index 14 even though its name says 99, because it follows the last real
		/// scene.
		/// </summary>
		public const		int		_99Debug			= 14;
	}

	/// <summary>
	/// Scenes compared with the active build index by Bubble_Control. Only Game is in this build
	/// list (the classic play scene); the other three have no scene here, so their values lie past
	/// the list's end and never match.
	/// </summary>
	public enum Scene {
		Game				= Scn._03ClassicPlay,
		TeamSelect			= Scn._99Debug + 1,
		EventSelect			= Scn._99Debug + 2,
		BossRaid			= Scn._99Debug + 3
	}
}

namespace Util {
	/// <summary>
	/// Section3 is the challenge play scene.
	/// </summary>
	public enum Scene {
		Section3			= Lib.Scn._05ChallengePlay
	}
}

/// <summary>
/// Play scenes told apart by GameManager.PauseButton. ROULETTE is the invasion play scene, which
/// pauses on _isPlaying as the classic one does.
/// </summary>
public enum SceneIndex {
	CLASSIC					= Lib.Scn._03ClassicPlay,
	MISSION					= Lib.Scn._05ChallengePlay,
	ROULETTE				= Lib.Scn._13InvasionPlay
}

/// <summary>
/// Scenes loaded from the invasion game-over popup.
/// </summary>
public enum SceneID {
	STORE					= Lib.Scn._08Store,
	SELECT_INVASION			= Lib.Scn._12InvasionSelect,
	INVASION				= Lib.Scn._13InvasionPlay
}

/// <summary>
/// Scenes in which the skills change their behaviour.
/// </summary>
public class SceneManagement {
	public enum Element {
		Challenge			= Lib.Scn._05ChallengePlay,
		Tutorial			= Lib.Scn._11TutorialPlay
	}
}
