using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The first scene: stores the defaults on the first run, signs in to the platform's game service
/// and opens the game. Its object, with its audio listener, is kept through scene loads.
/// </summary>
public class SplashControllerScript : MonoBehaviour
{
    /// <summary>
    /// What an offer unlocked at launch: coins to add, and whether ads are removed.
    /// </summary>
    public static int batchGold;
    public static bool batchNoAds;

    private static AudioListener audioListener;

    private void Start()
    {
        audioListener = GetComponent<AudioListener>();
        DontDestroyOnLoad(gameObject);

        // Every score is multiplied by MULTIPLIER, so it must not stay at its unset value 0.
        if (CustomPlayerPrefs.GetInt(Constants.FIRST_PLAY) != 1)
        {
            CustomPlayerPrefs.SetInt(Constants.FIRST_PLAY, 1);
            CustomPlayerPrefs.SetFloat(Constants.MULTIPLIER, 1.0f);
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.tvOS)
            AppleStoreUtil.Authenticate();
        else if (Application.platform == RuntimePlatform.Android)
            GooglePlayServicesUtil.Authenticate();

        SceneManager.LoadScene("Game");
    }

    /// <summary>
    /// Leaves the Game scene's listener as the only one that hears.
    /// </summary>
    public static void DisableAudioListener()
    {
        if (audioListener != null)
            audioListener.enabled = false;
    }
}
