/*
 * Holds string ids for one leaderboard and five achievements; ScoreScreen and the sign-in handler
 * post Survival scores to the leaderboard id.
 */
using UnityEngine;
using GooglePlayGames;

public static class BlockResources
{
    public const string leaderboard_survivors_hall_of_fame = "LEADERBOARD_ID_PLACEHOLDER";
    public const string achievement_none1 = "ACHIEVEMENT_ID_PLACEHOLDER_1";
    public const string achievement_none2 = "ACHIEVEMENT_ID_PLACEHOLDER_2";
    public const string achievement_none3 = "ACHIEVEMENT_ID_PLACEHOLDER_3";
    public const string achievement_none4 = "ACHIEVEMENT_ID_PLACEHOLDER_4";
    public const string achievement_none5 = "ACHIEVEMENT_ID_PLACEHOLDER_5";
}
