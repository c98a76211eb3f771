/*
 * Adds up elapsed time and writes it each frame as minutes, seconds and hundredths.
 */
using UnityEngine.UI;
using UnityEngine;

public class TimerController : MonoBehaviour
{
    public Text timerLabel;

    private float time;
    
    void Update()
    {
        // Uses scaled deltaTime, so the timer halts while timeScale is zero.
        time += Time.deltaTime;

        float minute = Mathf.Floor(time / 60f);
        float second = Mathf.Floor(time % 60f);
        // Gives hundredths; for example, time 75.456 gives ms 45.6, shown as 01 : 15 : 046.
        float ms = (time * 100f) % 100;

        timerLabel.text = string.Format("{0:00} : {1:00} : {2:000}", minute, second, ms);
    }
}
