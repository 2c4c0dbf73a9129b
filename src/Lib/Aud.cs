//	Define the Sound
namespace Lib {
	/// <summary>
	/// Compile-time sound settings: int constants numbered 0 through 32 with no gaps or repeats,
	/// four track-name strings, and float levels between 0.09 and 1. Being const, each value is
	/// copied into its callers when they compile, so a caller in another assembly keeps the old
	/// value until it is rebuilt.
	/// </summary>
	public class Aud {
		public const		float		_bgm								= 0.3f;

		/// <summary>
		/// The int indexes run 0 to 32 in steps of one. A new entry needs a number no other
		/// constant here uses, and inserting in the middle means renumbering every later one.
		/// </summary>
		public const		int			_blastIndex							= 0;
		public const		int			_enemyDestroyIndex					= 1;

		public const		int			_itemIndex							= 2;
		public const		int			_coinIndex							= 3;

		public const		int			_invincibleIndex					= 4;
		public const		int			_eventIndex							= 5;
		public const		int			_missileIndex						= 6;
		public const		int			_shieldIndex						= 7;
		public const		int			_empIndex							= 8;
		public const		int			_slowIndex							= 9;
		public const		int			_eventOpenIndex						= 10;
		public const		int			_eventCloseIndex					= 11;

		public const		int			_buttonIndex						= 12;

		public const		int			_cardShuffleIndex					= 13;
		public const		int			_cardWrapOffIndex					= 14;
		public const		int			_cardGetIndex						= 15;
		public const		int			_cardsGetIndex						= 16;
		public const		int			_mergeCardFlickIndex				= 17;
		public const		int			_mergeCardSlideIndex				= 18;
		public const		int			_mergeTrembleIndex					= 19;
		public const		int			_mergeCrack00Index					= 20;
		public const		int			_mergeCrack01Index					= 21;
		public const		int			_mergeCrack02Index					= 22;
		public const		int			_mergeCardDropIndex					= 23;
		public const		int			_mergeSuccessIndex					= 24;
		public const		int			_mergeDissolveIndex					= 25;
		public const		int			_mergeFailIndex						= 26;

		public const		int			_playerDestroyIndex					= 27;
		public const		int			_countIndex							= 28;
		public const		int			_missionSuccessIndex				= 29;

		public const		int			_titleIndex							= 30;
		public const		int			_laserFireIndex						= 31;
		public const		int			_laserChargeIndex					= 32;

		/// <summary>
		/// Four track names kept as plain strings. Unlike the ints they carry no index, so their
		/// order here means nothing.
		/// </summary>
		public const		string		_arcadeFunk							= "80_arcadeFunk";
		public const		string		_carChase							= "82_carChase";
		public const		string		_fightMusic00						= "83_fightMusic00";
		public const		string		_fightMusic01						= "84_fightMusic01";

		/// <summary>
		/// _blastMin and _blastMax bound a range (0.7 to 0.8) where the other sounds have a single
		/// float. _blastIndex has no float of its own name.
		/// </summary>
		public const		float		_blastMin							= 0.7f;
		public const		float		_blastMax							= 0.8f;

		/// <summary>
		/// Each float below shares its name with an index constant minus the Index suffix, for
		/// example _coin with _coinIndex. Add both halves of a pair together when adding a sound.
		/// </summary>
		public const		float		_enemyDestroy						= 0.4f;
		public const		float		_item								= 0.4f;
		public const		float		_coin								= 0.4f;
		public const		float		_invincible							= 0.7f;
		public const		float		_event								= 0.7f;
		public const		float		_missile							= 0.7f;
		public const		float		_shield								= 0.7f;
		public const		float		_emp								= 0.9f;
		public const		float		_slow								= 0.7f;
		public const		float		_eventOpen							= 1f;
		public const		float		_eventClose							= 1f;

		public const		float		_button								= 0.5f;
		public const		float		_cardShuffle						= 0.9f;
		public const		float		_cardWrapOff						= 0.9f;
		public const		float		_cardGet							= 0.9f;
		public const		float		_cardsGet							= 0.65f;
		public const		float		_mergeCardFlick						= 0.5f;
		public const		float		_mergeCardSlide						= 0.75f;
		public const		float		_mergeTremble						= 1f;
		public const		float		_mergeCrack00						= 0.8f;
		public const		float		_mergeCrack01						= 0.9f;
		public const		float		_mergeCrack02						= 1f;
		public const		float		_mergeCardDrop						= 1f;
		public const		float		_mergeSuccess						= 1f;
		public const		float		_mergeDissolve						= 1f;
		public const		float		_mergeFail							= 1f;

		public const		float		_playerDestroy						= 0.9f;
		public const		float		_count								= 0.4f;
		public const		float		_missionSuccess						= 0.9f;
		/// <summary>
		/// At 0.09, _title is the smallest float in the class, under a tenth of the 1.0 used by the
		/// merge and laser entries.
		/// </summary>
		public const		float		_title								= 0.09f;
		public const		float		_laserFire							= 1f;
		public const		float		_laserCharge						= 1f;

		/// <summary>
		/// _blastDelay (0.05) matches no index constant, unlike the per-sound floats above it.
		/// </summary>
		public const		float		_blastDelay							= 0.05f;
	}
}
