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
}
