/*
 * Shows a countdown to a deadline saved in PlayerPrefs and sends "GainSomethingByTime" once the
 * deadline has passed. Awake registers one countdown formatter under dicKeyType. Update, throttled
 * by updateDelay, calls UpdateLabel, which runs the formatter for each matching entry of keys and
 * fills the text format with the results. When the deadline has passed, the formatter either
 * returns emptyText or, if shouldContinuToNextTime is set, saves a new deadline first;
 * StartNextTime saves such a deadline directly.
 */
using DateTime = System.DateTime;
using UnityEngine;
using System;
using System.Collections.Generic;


public class SubTimer : MonoBehaviour
{
	public TextMesh timeText;
	public TextMesh strockTimeTxt;
	public GUIText timeTextGui;
	/// <summary>
	/// PlayerPrefs key under which the deadline is stored as a date string.
	/// </summary>
	public string prefString;
	/// <summary>
	/// Key under which the countdown formatter is registered; entries of keys equal to it receive
	/// the countdown.
	/// </summary>
	public string dicKeyType;

    bool initialized = false;

	public float updateDelay;
	public string emptyText = string.Empty;
	public string text;
	public string[] keys;
    public delegate string lootWord();
    public Dictionary<string, lootWord> lootWords = new Dictionary<string, lootWord>();

    float lastTime;
    public bool shouldContinuToNextTime = false;
    public int minuteToGo = 30;
    public int secondsToGo;
    public int hoursToGo;


    void Start()
    {

    }

    void Awake()
    {
        if (!initialized)
        {
            Initialize();
        }
    }

    void Initialize()
    {
        // Dictionary.Add throws on a null or duplicate key, which is why the initialized flag
        // stops a second registration.
        lootWords.Add(dicKeyType, () =>
        {
            // The saved string is parsed with the current culture, the same one ToString used when
            // saving it.
            // A fresh install has no saved time, so its reward is due at once.
            string savedTime = PlayerPrefs.GetString(prefString);
            var timeLeft = (savedTime == "" ? DateTime.MinValue : Convert.ToDateTime(savedTime)) - System.DateTime.Now;
            if (timeLeft.TotalSeconds <= 0)
            {
                if (shouldContinuToNextTime)
                {
                    Debug.Log("Sala yah ku update hora");
                    // With the defaults of 0 hours, 30 minutes and 0 seconds, the new deadline is
                    // 30 minutes from now.
                    TimeSpan addTime = new TimeSpan(hoursToGo, minuteToGo, secondsToGo);
                    DateTime nextPossibleTime = System.DateTime.Now + addTime;
                    PlayerPrefs.SetString(prefString, nextPossibleTime.ToString());
                    UpdateStuff();
                }
                else
                {
                    UpdateStuff();
                }
                return emptyText;
            }
            else
            {
                // Under one day the hours show when there are any, so 1h05m20s left displays as
                // 01:05:20 and 5m20s as 05:20.
                if (timeLeft.Days > 0)
                {
                    return timeLeft.Days.ToString() + " Days";
                }
                else if (timeLeft.Hours > 0)
                {
                    return String.Format("{0:00}:{1:00}:{2:00}", timeLeft.Hours, timeLeft.Minutes, timeLeft.Seconds);
                }
                else
                {
                    return String.Format("{0:00}:{1:00}", timeLeft.Minutes, timeLeft.Seconds);
                }

            }
        });

        initialized = true;
    }

    void StartNextTime()
    {


        TimeSpan addTime = new TimeSpan(hoursToGo, minuteToGo, secondsToGo);
        DateTime nextPossibleTime = DateTime.Now + addTime;
        PlayerPrefs.SetString(prefString, nextPossibleTime.ToString());
    }

    void UpdateLabel()
    {
        // One result per key, so each {n} placeholder in text maps to keys[n], and unregistered
        // keys yield emptyText.
        var results = new object[keys.Length];
        for (int i = 0; i < keys.Length; i++)
        {
            if (lootWords.ContainsKey(keys[i]))
            {
                results[i] = lootWords[keys[i]]();
            }
            else
            {
                results[i] = this.emptyText;
            }
        }
        if (timeText)
        {
            // string.Format throws if text uses a placeholder index at or above keys.Length.
            timeText.text = string.Format(this.text, results);
            strockTimeTxt.text = timeText.text;
        }
        if (timeTextGui)
        {
            timeTextGui.text = string.Format(this.text, results);
        }
    }

    void Update()
    {
        // A zero or negative delay turns refreshing off entirely.
        if (updateDelay <= 0.0f) return;
        // Unscaled time keeps the countdown refreshing while Time.timeScale is zero.
        if (lastTime + updateDelay > Time.unscaledTime) return;
        lastTime = Time.unscaledTime;
        UpdateLabel();

    }

    void UpdateStuff()
    {
        // DontRequireReceiver means no error is raised when nothing on this GameObject handles the
        // message.
        SendMessage("GainSomethingByTime", SendMessageOptions.DontRequireReceiver);

    }


}
