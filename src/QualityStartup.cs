/*
 * Applies the saved detail level to Unity's quality settings on Awake. On a first run with no
 * saved choice, it picks one from the processor count or the tablet flag and stores it in
 * PlayerPrefs, so later runs reuse that choice.
 */
using UnityEngine;

public class QualityStartup : MonoBehaviour {

	// Use this for initialization
	private void Awake () {
        SetQuality();
	}

    public void SetQuality()
    {
        if (!PlayerPrefs.HasKey("DetailLevel"))
        {
            // Example: 4 or more cores gives Full; 2 or 3 cores, or any tablet, gives Medium; a
            // single-core non-tablet gives Low.
            if (SystemInfo.processorCount >= 4)
            {
                PlayerPrefs.SetString("DetailLevel", "Details Full");
            }
            else if (Master.IsTablet || SystemInfo.processorCount > 1)
            {
                PlayerPrefs.SetString("DetailLevel", "Details Medium");
            }
            else
            {
                PlayerPrefs.SetString("DetailLevel", "Details Low");
            }
        }

        // A stored string matching none of the cases leaves the quality level as it was.
        switch (PlayerPrefs.GetString("DetailLevel", "Details Medium"))
        {
            case "Details Low":
                QualitySettings.SetQualityLevel(0);
                break;
            case "Details Medium":
                QualitySettings.SetQualityLevel(1);
                break;
            case "Details Full":
                QualitySettings.SetQualityLevel(3);
                break;
        }
    }
}
