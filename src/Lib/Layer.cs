//	Define the Layer in the Game
namespace Lib {
	public class Layer {
		/// <summary>
		/// Values are bitmasks (1 &lt;&lt; index) for raycast and overlap filters, not layer
		/// numbers. Use LayerMask.NameToLayer-style indices only after shifting them like this.
		/// </summary>
		public const		int			_uiLayer			= 1 << 5;

		// Object
		public const		int			_mainPlayerLayer	= 1 << 8;
		public const		int			_subPlayerLayer		= 1 << 9;
		public const		int			_FriendlyLayer		= 1 << 10;
		public const		int			_enemyLayer			= 1 << 11;
		public const		int			_itemLayer			= 1 << 12;

		/// <summary>
		/// Indices 13 and 14 are unused; layer 5 is Unity's built-in UI layer.
		/// </summary>
		public const		int			_obstacleLayer		= 1 << 15;
		public const		int			_wallLayer			= 1 << 16;
		public const		int			_switchLayer		= 1 << 17;

		// Special
		public const		int			_bombLayer			= 1 << 22;
		public const		int			_blastLayer			= 1 << 23;

		// Bullet
		public const		int			_bulletLayer		= 1 << 24;

		// Others
		public const		int			_otherLayer			= 1 << 29;
	}
}

namespace Util {
	/// <summary>
	/// Physics2D layer masks by name (Lib.Layer's values). Block is the layer of the player's
	/// "Player"-tagged collider, the one every aimed enemy raycast masks with the walls.
	/// </summary>
	public enum Layer {
		Block				= Lib.Layer._subPlayerLayer,
		Wall				= Lib.Layer._wallLayer
	}
}
