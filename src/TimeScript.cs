/*
 * Counts TimerVal down once per second and shows it as plain seconds or as mm:ss, turning the text
 * red below 30. A second loop checks every half second whether the timer has reached zero and
 * raises the level-fail dialog through Gameplay_Script_Handler.gsh. Both loops restart themselves
 * for as long as the object stays active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class TimeScript : MonoBehaviour
{
    float minutes;
    float seconds;
    float temp;
    public Text TimerText;
    public float TimerVal;
    public bool mm_ss;
    public bool Stop;
    public bool initalized;
    float val = 1;
    void Start()
    {
        val = 1 / TimerVal;
        TimerText.text = TimerVal.ToString();
    }

    private void OnEnable()
    {
        // OnEnable runs before Start, but both loops wait before their first read, so Start has
        // already shown the initial value.
        StartCoroutine(TimeCounter());
        StartCoroutine(delayedLevelFail());
    }
    IEnumerator TimerStart()
    {
        yield return new WaitForSeconds(3);
        StartCoroutine(TimeCounter());
    }
    IEnumerator TimeCounter()
    {
        yield return new WaitForSeconds(1);
        if (!Stop)
            TimerVal = TimerVal - 1;
        if (mm_ss)
        {
            // With mm_ss set, 125 seconds shows as 02:05.
            minutes = Mathf.Floor(TimerVal / 60);
            seconds = TimerVal % 60;
            if (!Stop)
                TimerText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
        }
        else
            if (!Stop)
        {
            TimerText.text = TimerVal.ToString();
        }
        if (TimerVal < 30)
        {
            TimerText.color = Color.red;
        }
        StartCoroutine(TimeCounter());
    }
    IEnumerator delayedLevelFail()
    {
        yield return new WaitForSeconds(0.5f);
        if (TimerVal <= 0)
            Gameplay_Script_Handler.gsh.level_fail_dailoug();
        StartCoroutine(delayedLevelFail());
    }
}
