/*
 * Holds compile-time string identifiers, named for achievements and one leaderboard, so callers
 * can refer to each by name instead of repeating the literal. Each value is a const, so it is
 * copied into calling code when that code is compiled, and changing one means rebuilding those
 * callers. The names and values match those in myConstants one for one, so an edit here leaves the
 * other class unchanged.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi; 
using GoogleMobileAds.Api;

/// <summary>
/// Static, so it cannot be instantiated, and its members are reached as myCons followed by the
/// constant name.
/// </summary>
public static class myCons
{
	public const string  achievement_toxic_sludge = "CgkIm_zCwYUeEAIQCQ"; 
	public const string  achievement_routine_kill = "CgkIm_zCwYUeEAIQDw"; 
	public const string  achievement_ultra_nationalist = "CgkIm_zCwYUeEAIQBg"; 
	public const string  achievement_in_the_line_of_duty = "CgkIm_zCwYUeEAIQBQ";
	public const string  achievement_invincible = "CgkIm_zCwYUeEAIQAw"; 
	public const string  achievement_sticky_stuff = "CgkIm_zCwYUeEAIQCA"; 
	public const string  achievement_ace_of_base = "CgkIm_zCwYUeEAIQDQ"; 
	public const string  achievement_secret_service = "CgkIm_zCwYUeEAIQBw"; 
	public const string  achievement_mafia_wars = "CgkIm_zCwYUeEAIQCg";
	public const string  achievement_aa_engineer = "CgkIm_zCwYUeEAIQEA"; 
	public const string  achievement_oil_baron = "CgkIm_zCwYUeEAIQCw"; 
	public const string  achievement_patriot = "CgkIm_zCwYUeEAIQBA"; 
	public const string  achievement_aa_internee = "CgkIm_zCwYUeEAIQDA"; 
	public const string  achievement_black_death = "CgkIm_zCwYUeEAIQDg";
	public const string  achievement_rambo = "CgkIm_zCwYUeEAIQAg"; 
	public const string  achievement_youre_despicable = "CgkIm_zCwYUeEAIQEQ"; 
	public const string  achievement_survivor = "CgkIm_zCwYUeEAIQAQ"; 
	public const string leaderboard_smashy_car_learderboard = "CgkIm_zCwYUeEAIQEg";
}
