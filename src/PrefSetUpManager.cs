/*
 * On the first launch, seeds PlayerPrefs with timestamp strings: each cooldown key is set to now,
 * and the bonus keys are staggered 0, 24, 48 and 72 hours ahead.
 */
using System;
using UnityEngine;

public class PrefSetUpManager : MonoBehaviour
{
    private DateTime nextTime;

    void Awake()
    {
        // GetInt returns 0 for a missing key, so a fresh install enters here; storing 1 keeps
        // later launches from overwriting saved times.
        if (PlayerPrefs.GetInt("FirstTimes") <= 0)
        {
            PlayerPrefs.SetInt("FirstTimes", 1);
            nextTime = DateTime.Now;
            // ToString uses the current culture's format, so these strings must be parsed under
            // the same culture.
            PlayerPrefs.SetString("CurrentLive", nextTime.ToString());
            PlayerPrefs.SetString("FreeLootNextTime", nextTime.ToString());
            PlayerPrefs.SetString("DailyLootNextTime", nextTime.ToString());
            PlayerPrefs.SetString("TrainingNextTime", nextTime.ToString());
            PlayerPrefs.SetString("FreePowerNextTime", nextTime.ToString());
            PlayerPrefs.SetString("FreeCoinsNextTime", nextTime.ToString());
            PlayerPrefs.SetString("FreeGemsNextTime", nextTime.ToString());
            PlayerPrefs.SetString("DailyChallengeNextTime", nextTime.ToString());

            TimeSpan tmSpan = new TimeSpan(0, 0, 0);
            PlayerPrefs.SetString("Bonus5Minute", (System.DateTime.Now + tmSpan).ToString());
            tmSpan = new TimeSpan(0, 0, 0);
            PlayerPrefs.SetString("Bonus1NextTime", (System.DateTime.Now + tmSpan).ToString());
            // Launched at noon on day one, Bonus2 becomes noon on day two, Bonus3 day three,
            // Bonus4 day four.
            tmSpan = new TimeSpan(24, 0, 0);
            PlayerPrefs.SetString("Bonus2NextTime", (System.DateTime.Now + tmSpan).ToString());
            tmSpan = new TimeSpan(48, 0, 0);
            PlayerPrefs.SetString("Bonus3NextTime", (System.DateTime.Now + tmSpan).ToString());
            tmSpan = new TimeSpan(72, 0, 0);
            PlayerPrefs.SetString("Bonus4NextTime", (System.DateTime.Now + tmSpan).ToString());
        }
    }
}
