/*
 * Limits how often a tagged action may repeat, using a schedule of stages written as minutes:count
 * pairs separated by semicolons, such as "5:3;60:-1". The constructor validates and parses the
 * schedule, restores the total count and last-use time from PlayerPrefs, and walks the stages to
 * find where the saved count falls. CanRepeat checks the current stage's limit and whether its
 * interval has passed. IncreaseRepetition advances the counters, moves on once a stage is used up,
 * and saves both values. Each allowed action must be followed by IncreaseRepetition, or the stored
 * state never moves forward.
 */
using System;
using UnityEngine;

/// <summary>
/// One schedule stage: the minimum wait between uses and how many uses the stage allows, with -1
/// meaning no limit.
/// </summary>
internal class Repetition
{
    public readonly float timeIntervalInMinutes;
    public readonly int repetitions;

    public Repetition(float timeIntervalInMinutes, int repetitions)
    {
        this.timeIntervalInMinutes = timeIntervalInMinutes;
        this.repetitions = repetitions;
    }
}
public class Repetitions {
    /// <summary>
    /// Count marking a stage that never runs out; once reached, such a stage is never left.
    /// </summary>
    public const int INFINITE_REPETITIONS = -1;

    /// <summary>
    /// Stages in schedule order; stays null when validation fails, which leaves initialized false.
    /// </summary>
    private Repetition[] repetitions;

    /// <summary>
    /// While false, CanRepeat returns false.
    /// </summary>
    private bool initialized;

    /// <summary>
    /// Total uses across all stages, persisted under the tag plus "_repetition_count".
    /// </summary>
    private int repetitionCount;
    /// <summary>
    /// Time of the last use, persisted as DateTime ticks under the tag plus
    /// "_last_repetition_date".
    /// </summary>
    private DateTime lastRepetitionDate;

    private Repetition currentRepetition;
	private int currentRepetitionIndex;
    /// <summary>
    /// Uses counted within the current stage only, unlike the running total.
    /// </summary>
    private int currentRepetitionCount;

    private string tag = string.Empty;

    public Repetitions(string tag, string data)
    {
        this.tag = tag;

        if (!ValidateData(tag, data))
        {
            return;
        }

        ParseData(data);

        if (repetitions != null && repetitions.Length > 0)
        {
            initialized = true;

            repetitionCount = PlayerPrefs.GetInt(tag + "_repetition_count", 0);
            // Default for a first run is the moment the app started, since Time.time counts
            // seconds from startup; the first interval is measured from then.
            lastRepetitionDate = DateTime.Now.AddSeconds(-Time.time);

            if (!PlayerPrefs.HasKey(tag + "_last_repetition_date"))
            {
                PlayerPrefs.SetString(tag + "_last_repetition_date", lastRepetitionDate.Ticks.ToString());
            }
            else
            {
                lastRepetitionDate = new DateTime(long.Parse(PlayerPrefs.GetString(tag + "_last_repetition_date", lastRepetitionDate.Ticks.ToString())));
            }

            currentRepetition = repetitions[0];
			currentRepetitionIndex = 0;
            currentRepetitionCount = repetitionCount;
            // Example with stages "5:3;60:2" and a saved total of 4: stage 0 holds 3, so 3 is
            // subtracted, leaving 1 use in stage 1 at index 1, and 1 < 2 stops the loop.
            for (int i = 0; i < repetitions.Length; i++)
            {
                if (currentRepetitionCount < currentRepetition.repetitions || currentRepetition.repetitions == INFINITE_REPETITIONS)
                {
                    break;
                }

                // On the last stage the index and the count stay put, so an exhausted final stage
                // stays spent and CanRepeat returns false.
                if ((i + 1) < repetitions.Length)
                {
                    currentRepetitionCount -= currentRepetition.repetitions;
					currentRepetitionIndex = i + 1;
                    currentRepetition = repetitions[(i + 1)];
                }
            }
        }
        else
        {
            Debug.LogErrorFormat("Repetitions {0} not initialized!", tag);
            Fabric.Crashlytics.Crashlytics.RecordCustomException("Repetitions not initialized!", tag, string.Empty);
        }
    }

    /// <summary>
    /// Returns false, after logging and reporting, for null or empty data or for the first entry
    /// that lacks a float and an int separated by a colon; fields after the second are ignored.
    /// </summary>
    public static bool ValidateData(string tag, string data)
    {
        if (!string.IsNullOrEmpty(data))
        {
            string[] allRepetitions = data.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            if(allRepetitions == null || allRepetitions.Length == 0)
            {
                Debug.LogError("Error: validating empty repetition");
                Fabric.Crashlytics.Crashlytics.RecordCustomException("Error: validating empty repetition",
                    string.Empty, string.Empty);
            }

            for(int i = 0; i < allRepetitions.Length; i++)
            {
                string[] repetitionData = allRepetitions[i].Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);

                float timeGap = 0.0f;
                int repetitions = 0;

                // float.TryParse uses the current culture, so the decimal separator in the minutes
                // field follows the device locale.
                if(repetitionData.Length < 2 || !float.TryParse(repetitionData[0], out timeGap) || !int.TryParse(repetitionData[1], out repetitions))
                {
                    Debug.LogErrorFormat("Error validating repetition {0}", allRepetitions[i]);
                    Fabric.Crashlytics.Crashlytics.RecordCustomException(string.Format("Error validating repetition {0}", allRepetitions[i]),
                        tag, string.Empty);
                    return false;
                }
            }

            return true;
        }

        Debug.LogError("Error: validating empty repetition");
        Fabric.Crashlytics.Crashlytics.RecordCustomException("Error: validating empty repetition", tag, string.Empty);
        return false;
    }

    /// <summary>
    /// Splits the data the same way ValidateData does, so that check must pass first: each entry is
    /// indexed for two fields without a length check.
    /// </summary>
    private void ParseData(string data)
    {
        if (!string.IsNullOrEmpty(data))
        {
            string[] allRepetitions = data.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

            repetitions = new Repetition[allRepetitions.Length];

            for(int i = 0; i < allRepetitions.Length; i++)
            {
                string[] repetitionData = allRepetitions[i].Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);

                float timeGap = 0.0f;
                int repetitions = 0;

                if(float.TryParse(repetitionData[0], out timeGap) && int.TryParse(repetitionData[1], out repetitions))
                {
                    this.repetitions[i] = new Repetition(timeGap, repetitions);
                }
                else
                {
                    Debug.LogErrorFormat("Error parsing repetition {0} of tag {1}", allRepetitions[i], tag);
                    Fabric.Crashlytics.Crashlytics.RecordCustomException("Error parsing repetition {0} of tag {1}",
                        allRepetitions[i], tag);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// A stage that still has uses left, or has no limit, allows a repeat only once its interval
    /// has strictly passed; with stage "5:3" and a last use at 10:00, the next is allowed after
    /// 10:05.
    /// </summary>
    public bool CanRepeat()
    {
        if(!initialized)
        {
            return false;
        }

        if(currentRepetition.repetitions != INFINITE_REPETITIONS)
        {
            if(currentRepetitionCount >= currentRepetition.repetitions)
            {
                return false;
            }
        }

        return DateTime.Now > lastRepetitionDate.AddMinutes(currentRepetition.timeIntervalInMinutes);
    }

    /// <summary>
    /// Records a use now. When a limited stage fills and a later stage exists, that stage starts at
    /// zero; a spent final stage stays full, keeping CanRepeat false. Both values are written to
    /// PlayerPrefs without calling PlayerPrefs.Save.
    /// </summary>
    public void IncreaseRepetition()
    {
        repetitionCount++;
        lastRepetitionDate = DateTime.Now;
        currentRepetitionCount++;
        if (currentRepetition.repetitions != INFINITE_REPETITIONS && currentRepetitionCount >= currentRepetition.repetitions && (currentRepetitionIndex + 1) < repetitions.Length)
        {
            currentRepetitionIndex++;
            currentRepetition = repetitions[currentRepetitionIndex];
            currentRepetitionCount = 0;
        }

        PlayerPrefs.SetInt(tag + "_repetition_count", repetitionCount);
        PlayerPrefs.SetString(tag + "_last_repetition_date", lastRepetitionDate.Ticks.ToString());
    }
}
