using UnityEngine;
using UnityEngine.UI;

public class GameTimer : MonoBehaviour
{
    //Track Time
    float time = 180.0f;
    //How often UpdateTimer runs, and so how much each call counts down
    const float UPDATE_INTERVAL = 0.01667f;
    public Text timerText;

    // Start is called before the first frame update
    void Start()
    {
        StartCountdownTimer();
    }

    //Count down timer
    private void StartCountdownTimer()
    {
        // The countdown only starts when timerText is assigned.
        if (timerText != null)
        {
            time = 180.0f;
            timerText.text = "5:00:000";

            //Keep running timer
            InvokeRepeating("UpdateTimer", 0, UPDATE_INTERVAL);
        }
    }

    /// <summary>
    /// The third field shows hundredths: time 125.25 is shown as "02:05:025".
    /// </summary>
    private void UpdateTimer()
    {
        if (timerText != null)
        {
            //Count Down by the repeat interval: when frames are slow, this runs several times a frame
            time -= UPDATE_INTERVAL;

            //Minutes
            string minutes = Mathf.Floor((time / 60)).ToString("00");

            //Seconds
            string seconds = Mathf.Floor(time % 60).ToString("00");

            //Hundredths
            string hundredths = Mathf.Floor((time * 100) % 100).ToString("000");
            //Set text
            timerText.text = minutes + ":" + seconds + ":" + hundredths;
        }
    }
}
