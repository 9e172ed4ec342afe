/*
 * Holds the shared string keys and identifiers the game looks up by name. These are
 * saved-preference keys such as MAX_SCORE, read through CustomPlayerPrefs. There are also store
 * links, in-app product codes, per-platform leaderboard and achievement identifiers for the Social
 * wrappers, and ad network identifiers. Values here travel to other systems or to saved data, so
 * renaming a value changes what existing data and remote services match, while renaming the
 * constant does not.
 */
using UnityEngine;

public class Constants
{
    /// <summary>
    /// Key names used for locally saved settings and progress. Changing a value makes previously
    /// saved data under the old key unreachable.
    /// </summary>
    public const string FIRST_PLAY = "FIRST_PLAY";

    public const string MONEY = "MONEY";
    /// <summary>
    /// Fixed positions paired with the money key, all in the same float unit.
    /// </summary>
    public const float MONEY_TOP_POS = 1.5f;
    public const float MONEY_MIDDLE_POS = -2.18f;
    public const float MONEY_BOTTOM_POS = -4f;

    public const string NEW_GAME = "NEW_GAME";
    public const string NEW_GAME_STOP = "NEW_GAME_STOP";
    public const string NEW_GAME_PLAY = "NEW_GAME_PLAY";
    public const string NEW_GAME_CONTINUE = "NEW_GAME_CONTINUE";
    public const string NEW_GAME_RELOAD = "NEW_GAME_RELOAD";
    public const string NEW_WHALE_BUTTON = "NEW_WHALE_BUTTON";

    /// <summary>
    /// AppleStoreUtil, GooglePlayServicesUtil and ScoresScripts all read the saved best under this
    /// key with CustomPlayerPrefs.GetInt.
    /// </summary>
    public const string MAX_SCORE = "MAX_SCORE";

    public const string MAX_CRASHES = "MAX_CRASHES";

    public const string RATE = "RATE";

    public const string REMOVE_ADS = "REMOVE_ADS";
    public const string SHOW_ADS = "SHOW_ADS";
    public const string SHOW_VIDEO_ADS = "SHOW_VIDEO_ADS";

    public const string PLAYER_SOUND = "PLAYER_SOUND";
    public const string SOUND_ON = "SOUND_ON";
    public const string SOUND_OFF = "SOUND_OFF";

    public const string GIFT_YEAR = "GIFT_YEAR";
    public const string GIFT_MONTH = "GIFT_MONTH";
    public const string GIFT_DAY = "GIFT_DAY";
    public const string GIFT_HOUR = "GIFT_HOUR";
    public const string GIFT_MINUTES = "GIFT_MINUTES";

    public const string WHALE_SELECTED = "WHALE_SELECTED";
    public const string WHALE_RANDOM = "WHALE_RANDOM";

    public const string WHALES = "WHALES";

    public const string MULTIPLIER = "MULTIPLIER";

    public const string TUTORIAL = "TUTORIAL";

    /// <summary>
    /// The market-scheme entries open the platform's store app directly. The web entries point at
    /// the same listings in browser form.
    /// </summary>
    public const string IOS_GAME_MARKET_URL = "itms-apps://itunes.apple.com/app/id1065767426";
    public const string ANDROID_GAME_MARKET_URL = "market://details?id=com.lanmedex.SpeedyWhales";

    public const string IOS_GAME_URL = "http://itunes.apple.com/app/id1065767426";
    public const string ANDROID_GAME_URL =
        "https://play.google.com/store/apps/details?id=com.lanmedex.SpeedyWhales";

    //---------
    //IAP CODES
    //---------
    public const string STORE_REMOVE_ADS = "remove_ads";
    public const string STORE_BRONZE_MONEY_PACK = "bronze_money_pack";
    public const string STORE_SILVER_MONEY_PACK = "silver_money_pack";
    public const string STORE_GOLD_MONEY_PACK = "gold_money_pack";


    //---------------
    //ADS & LEADERBOARDS & ACHIEVEMENTS IDS
    //---------------
    public const string IOS_LEADERBOARD_HIGH_SCORES = "high_scores";
    public const string IOS_LEADERBOARD_CRASHES = "crashes";
    public const string IOS_ACHIEVEMENT_WHITE = "white";
    public const string IOS_ACHIEVEMENT_BRONZE = "bronze";
    public const string IOS_ACHIEVEMENT_SILVER = "silver";
    public const string IOS_ACHIEVEMENT_GOLD = "gold";
    public const string IOS_ACHIEVEMENT_PLATINUM = "platinum";
    public const string IOS_ACHIEVEMENT_COLLECTOR = "collector";
    public const string IOS_ACHIEVEMENT_GREAT_COLLECTOR = "great_collector";

    /// <summary>
    /// The Android identifiers for the same leaderboards and achievements, one per iOS entry, used
    /// with GooglePlayServicesUtil.
    /// </summary>
    public const string ANDROID_LEADERBOARD_HIGH_SCORES = "CgkIvfa6svsLEAIQAA";
    public const string ANDROID_LEADERBOARD_CRASHES = "CgkIvfa6svsLEAIQAQ";
    public const string ANDROID_ACHIEVEMENT_WHITE = "CgkIvfa6svsLEAIQAg";
    public const string ANDROID_ACHIEVEMENT_BRONZE = "CgkIvfa6svsLEAIQAw";
    public const string ANDROID_ACHIEVEMENT_SILVER = "CgkIvfa6svsLEAIQBA";
    public const string ANDROID_ACHIEVEMENT_GOLD = "CgkIvfa6svsLEAIQBQ";
    public const string ANDROID_ACHIEVEMENT_PLATINUM = "CgkIvfa6svsLEAIQBw";
    public const string ANDROID_ACHIEVEMENT_COLLECTOR = "CgkIvfa6svsLEAIQCA";
    public const string ANDROID_ACHIEVEMENT_GREAT_COLLECTOR = "CgkIvfa6svsLEAIQCQ";

    /// <summary>
    /// Ad network identifiers, split by platform.
    /// </summary>
    public const string IOS_ADMOB = "ca-app-pub-XXXXXXXXXXXXXXXX/IOS_AD_UNIT_ID";
    public const string ANDROID_ADMOB = "ca-app-pub-XXXXXXXXXXXXXXXX/ANDROID_AD_UNIT_ID";
    public const string IOS_VUNGLE = "IOS_VUNGLE_APP_ID";
    public const string ANDROID_VUNGLE = "ANDROID_VUNGLE_APP_ID";

    /// <summary>
    /// Strings grouped under the batch prefix. They are not read in the code here.
    /// </summary>
    public const string BATCH_UNLOCK = "BATCH_UNLOCK";
    public const string BATCH_GOLD = "GOLD";
    public const string BATCH_NO_ADS = "NO_ADS";
}
