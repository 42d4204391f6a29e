/// <summary>
/// Holds 20 string constants, 15 with a leaderboard_ prefix and 5 with an achievement_ prefix, each
/// naming an identifier that is passed to leaderboard and achievement calls. The constants are not
/// grouped by kind or numbered in order, so a lookup must use the exact constant name. Because they
/// are const, C# copies each value into every caller at compile time. Changing a value therefore
/// means recompiling the callers, and nothing here checks the strings at runtime.
/// </summary>
public static class GPGSIds {
 public const string leaderboard_thief_dungeon_leaderboard = "YOUR_LEADERBOARD_ID_THIEF_DUNGEON";
 public const string leaderboard_mage_dungeon_leaderboard = "YOUR_LEADERBOARD_ID_MAGE_DUNGEON";
 public const string leaderboard_cactus_dungeon_leaderboard = "YOUR_LEADERBOARD_ID_CACTUS_DUNGEON";
 public const string leaderboard_dungeon_44_leaderboard = "YOUR_LEADERBOARD_ID_DUNGEON_44";
 public const string leaderboard_dungeon_6_leaderboard = "YOUR_LEADERBOARD_ID_DUNGEON_6";
 public const string leaderboard_dungeon_5_leaderboard = "YOUR_LEADERBOARD_ID_DUNGEON_5";
 public const string leaderboard_dungeon_4_leaderboard = "YOUR_LEADERBOARD_ID_DUNGEON_4";
 public const string achievement_achievement_4 = "YOUR_ACHIEVEMENT_ID_4";
 public const string leaderboard_knight_dungeon_leaderboard = "YOUR_LEADERBOARD_ID_KNIGHT_DUNGEON";
 public const string achievement_achievement_1 = "YOUR_ACHIEVEMENT_ID_1";
 public const string achievement_achievement_2 = "YOUR_ACHIEVEMENT_ID_2";
 public const string achievement_achievement_3 = "YOUR_ACHIEVEMENT_ID_3";
 public const string leaderboard_dungeon_2_leaderboard = "YOUR_LEADERBOARD_ID_DUNGEON_2";
 public const string achievement_achievement_5 = "YOUR_ACHIEVEMENT_ID_5";
 public const string leaderboard_viking_dungeon_leaderboard = "YOUR_LEADERBOARD_ID_VIKING_DUNGEON";
 public const string leaderboard_dungeon_3_leaderboard = "YOUR_LEADERBOARD_ID_DUNGEON_3";
 public const string leaderboard_dungeon_1_leaderboard = "YOUR_LEADERBOARD_ID_DUNGEON_1";
 public const string leaderboard_assassins_dungeon_leaderboard = "YOUR_LEADERBOARD_ID_ASSASSINS_DUNGEON";
 public const string leaderboard_blacksmith_dungeon_leaderboard = "YOUR_LEADERBOARD_ID_BLACKSMITH_DUNGEON";
 public const string leaderboard_vampire_dungeon_leaderboard = "YOUR_LEADERBOARD_ID_VAMPIRE_DUNGEON";
}
