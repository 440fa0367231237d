using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    public Text timerText;
    private float secondsCount;
    private int minuteCount;

    // Update is called once per frame
    void Update()
    {
        UpdateTimerUI();
    }

    public void UpdateTimerUI()
    {
        secondsCount += Time.deltaTime;

        if (secondsCount >= 60)
        {
            minuteCount += 1;
            secondsCount -= 60;
        }
        // Shows mm:ss; at 60 seconds a minute is carried, and the fraction above 60 is kept.
        timerText.text = "Timer: " + minuteCount.ToString("00") + ":" + ((int)secondsCount).ToString("00");

    }
}
