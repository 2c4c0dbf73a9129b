//	Define the Tag in the Game
namespace Lib {
	/// <summary>
	/// Tag strings. Each must match a tag defined in the project exactly, including case, or
	/// comparisons against it never match.
	/// </summary>
	public class Tag {
		public const		string		_player								= "Player";
		public const		string		_bomb								= "Bomb";
		public const		string		_blast								= "Blast";
		public const		string		_enemy								= "Enemy";
		public const		string		_enemyPawn							= "EnemyPawn";
		public const		string		_bullet								= "Bullet";
		public const		string		_item								= "Item";
		public const		string		_wall								= "Wall";
		public const		string		_obstacle							= "Obstacle";
	}
}
