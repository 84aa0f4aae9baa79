/*
 * Holds the same eighteen string constants as myCons, with identical names and values, named for
 * achievements and one leaderboard. Because each is a const, its value is copied into the code
 * that uses it at compile time, so changing a value here needs those callers rebuilt. Callers that
 * use myCons do not see edits made in this class.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi; 
using GoogleMobileAds.Api;

/// <summary>
/// Static, so it has no instances, and each constant is read as myConstants followed by its name.
/// </summary>
public static class myConstants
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
