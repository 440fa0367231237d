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
        // Shows mm:ss; seconds reset to 0 at 60, and the fraction above 60 is dropped.
        timerText.text = "Timer: " + minuteCount.ToString("00") + ":" + ((int)secondsCount).ToString("00");

        if (secondsCount >= 60)
        {
            minuteCount += 1;
            secondsCount = 0;
        }

    }
}
