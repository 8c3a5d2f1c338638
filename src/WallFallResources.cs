/// <summary>
/// Keeps the achievement and leaderboard id strings together so score and unlock code can pass them
/// by constant name. The leaderboards are split by mode (classic, arcade, fit the gap), and classic
/// and arcade are also split by difficulty. Because these are consts, each value is compiled into
/// the code that uses it.
/// </summary>
public static class WallFallResources
{
    public const string achievement_first_coin = "ACHIEVEMENT_FIRST_COIN_ID";
    public const string achievement_dont_stop_trying = "ACHIEVEMENT_DONT_STOP_TRYING_ID";
    public const string leaderboard_classic_easy = "LEADERBOARD_CLASSIC_EASY_ID";
    public const string leaderboard_arcade_hard = "LEADERBOARD_ARCADE_HARD_ID";
    public const string achievement_first_pickup_upgrade = "ACHIEVEMENT_FIRST_PICKUP_UPGRADE_ID";
    public const string leaderboard_classic_hard = "LEADERBOARD_CLASSIC_HARD_ID";
    public const string achievement_first_new_character = "ACHIEVEMENT_FIRST_NEW_CHARACTER_ID";
    public const string leaderboard_arcade_medium = "LEADERBOARD_ARCADE_MEDIUM_ID";
    public const string leaderboard_fit_the_gap = "LEADERBOARD_FIT_THE_GAP_ID";
    public const string leaderboard_arcade_easy = "LEADERBOARD_ARCADE_EASY_ID";
    public const string achievement_first_block_style = "ACHIEVEMENT_FIRST_BLOCK_STYLE_ID";
    public const string leaderboard_classic_medium = "LEADERBOARD_CLASSIC_MEDIUM_ID";
    public const string achievement_nearly_rich = "ACHIEVEMENT_NEARLY_RICH_ID";
}
