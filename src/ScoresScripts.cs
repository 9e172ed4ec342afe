/*
 * Announces new records and passed rivals during play. Each score update is compared with the
 * saved best and with the rival table that the platform wrapper built at sign-in.
 */
using System.Collections.Generic;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class ScoresScripts : MonoBehaviour
{
    private LanguageManager languageManager;
    public Text player;
    public AudioSource newRecordSound;
    private Dictionary<long, Player> scores;
    private int maxScore;

    private void Start()
    {
        // iOS and tvOS take the Game Center rival table and Android the Play Games one; on other
        // platforms only the new-record message can show.
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.tvOS)
            scores = AppleStoreUtil.scores;
        else if (Application.platform == RuntimePlatform.Android)
            scores = GooglePlayServicesUtil.scores;

        maxScore = CustomPlayerPrefs.GetInt(Constants.MAX_SCORE);
        languageManager = LanguageManager.Instance;
    }

    private void Update()
    {
    }

    public void SetScore(int currentScore)
    {
        // With no saved best (0), no message ever shows. Scores below the best are ignored.
        if (maxScore == 0 || currentScore < maxScore)
            return;

        // Fires once, at the first point past the old best. Example: a best of 12 triggers at 13,
        // not at 14.
        if (currentScore == maxScore + 1)
        {
            player.text = languageManager.GetTextValue("newrecord") + currentScore + "!";
            GetComponent<Animator>().SetTrigger("show");
            newRecordSound.Play();
        }

        if (scores != null)
        {
            Player rival;
            // The int score is widened to match the long keys. Only an exact match finds a rival,
            // and that rival's text replaces the record text.
            scores.TryGetValue(currentScore, out rival);
            if (rival != null)
            {
                player.text = "#" + rival.GetRank() + " " + rival.GetName().ToUpper();
                GetComponent<Animator>().SetTrigger("show");
                newRecordSound.Play();
            }
        }
    }
}
