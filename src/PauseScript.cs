/*
 * Drives the pause button. Pausing freezes time and shows the pause label and home control.
 * Resuming runs a three-step countdown at slowed time before normal speed returns. The countdown
 * is a repeating RestartGame invoke, with restartCount shared between the button handler,
 * RestartGame and Hide.
 */
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class PauseScript : MonoBehaviour
{
    private LanguageManager languageManager;
    public BallenaScript ballena;

    public Button pauseButton;
    public Sprite pause;
    public Sprite play;

    public Text pauseText;

    public GameObject home;
    public GameObject maxScore;

    public AudioSource sound;

    private bool gamePaused;
    /// <summary>
    /// Countdown steps left; it starts at 3 and is reset to 3 by pausing and by Hide.
    /// </summary>
    private int restartCount;

    private void Awake()
    {
        Application.targetFrameRate = 600;
    }

    private void Start()
    {
        languageManager = LanguageManager.Instance;
        gamePaused = false;
        restartCount = 3;
        pauseButton.onClick.AddListener(() => { PressPauseButton(); });
    }

    private void Update()
    {
    }

    private void PressPauseButton()
    {
        if (gamePaused)
        {
            pauseButton.GetComponent<Image>().sprite = pause;
            gamePaused = false;
            // Time is slowed, not stopped, so the repeating invoke can run. At 0.1 scale, the 0.1
            // s interval takes about one real second.
            Time.timeScale = 0.1f;
            pauseText.GetComponent<Animator>().enabled = true;
            // Trace: ticks show 3, 2, then 1 while the scale moves to 0.2 and then 0.3. The fourth
            // tick finds the count at 0 and restores full speed.
            InvokeRepeating("RestartGame", 0f, 0.1f);
        }
        else
        {
            // A countdown still running stops, so the next resume counts from 3 again.
            CancelInvoke("RestartGame");
            restartCount = 3;
            ballena.EnableKeys(false);
            pauseText.gameObject.SetActive(true);
            pauseText.text = languageManager.GetTextValue("pause");
            pauseButton.GetComponent<Image>().sprite = play;
            gamePaused = true;
            maxScore.SetActive(false);
            home.SetActive(true);
            // A scale of 0 halts scaled-time updates and the pending countdown until resume.
            Time.timeScale = 0;
        }
    }

    private void RestartGame()
    {
        if (restartCount == 0)
        {
            CancelInvoke("RestartGame");
            Time.timeScale = 1.0f;
            // Hide must run before Show: Hide hides the button, then Show turns it back on. The
            // net result is keys enabled, the label hidden and the button visible.
            Hide();
            Show();
            home.SetActive(false);
            maxScore.SetActive(true);
        }
        else
        {
            // Each number is set before the decrement, so the label reads the value the count had
            // on entry.
            sound.Play();
            pauseText.text = restartCount.ToString();
            restartCount--;

            if (restartCount == 2)
                Time.timeScale = 0.2f;
            else
                Time.timeScale = 0.3f;
        }
    }

    public void Show()
    {
        pauseButton.gameObject.SetActive(true);
        pauseText.gameObject.SetActive(false);
    }

    public void Hide()
    {
        languageManager = LanguageManager.Instance;
        ballena.EnableKeys(true);
        restartCount = 3;
        pauseText.GetComponent<Animator>().enabled = false;
        pauseButton.gameObject.SetActive(false);
        pauseText.gameObject.SetActive(false);
        pauseText.text = languageManager.GetTextValue("pause");
    }
}
