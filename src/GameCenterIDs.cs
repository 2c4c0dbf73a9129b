/// <summary>
/// Holds fixed string identifiers for external achievements and leaderboards: eighteen achievement
/// IDs and two leaderboard IDs. Every value shares one reverse-domain prefix followed by a
/// camelCase suffix, and the field names group them with s_achievement_ and s_leaderboard_
/// prefixes. Because these are const fields, the compiler copies their values into every assembly
/// that reads them. Changing a value therefore needs a rebuild of those callers. The suffix text
/// must stay character-for-character identical to the IDs registered with the service that receives
/// them.
/// </summary>
public static class GameCenterIDs {	
	public const string s_achievement_really_familiar				= "com.prilalix.tailbomb.reallyFamiliar";
	public const string s_achievement_again_and_again				= "com.prilalix.tailbomb.againAndAgain";
	public const string s_achievement_expert_wannabe				= "com.prilalix.tailbomb.expertWannabe";
	public const string s_achievement_game_owned					= "com.prilalix.tailbomb.gameOwned";
	public const string s_achievement_this_game_is_easy				= "com.prilalix.tailbomb.thisGameIsEasy";
	public const string s_achievement_enough_normal					= "com.prilalix.tailbomb.enoughNormal";
	public const string s_achievement_top_of_score_chain			= "com.prilalix.tailbomb.topOfScoreChain";
	public const string s_achievement_are_you_human					= "com.prilalix.tailbomb.areYouHuman";
	public const string s_achievement_oh_great_you					= "com.prilalix.tailbomb.ohGreatYou";
	public const string s_achievement_highest_card					= "com.prilalix.tailbomb.highestCard";
	public const string s_achievement_chief_collecter				= "com.prilalix.tailbomb.chiefCollecter";
	public const string s_achievement_merge_than_play				= "com.prilalix.tailbomb.mergeThanPlay";
	public const string s_achievement_skill_laundary				= "com.prilalix.tailbomb.skillLaundary";
	public const string s_achievement_strong_hearted				= "com.prilalix.tailbomb.strongHearted";
	public const string s_achievement_monster_slayer				= "com.prilalix.tailbomb.monsterSlayer";
	public const string s_achievement_monster_master				= "com.prilalix.tailbomb.monsterMaster";
	public const string s_achievement_mutant_killer					= "com.prilalix.tailbomb.mutantKiller";
	public const string s_achievement_mutant_conqueror				= "com.prilalix.tailbomb.mutantConqueror";

	public const string s_leaderboard_classicScore					= "com.prilalix.tailbomb.classicScore";
	public const string s_leaderboard_challengeStage				= "com.prilalix.tailbomb.challengeStage";
}
