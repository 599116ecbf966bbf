/*
 * Runs the platform genuine check one frame after start and caches the result in PlayerPrefs under
 * "gn" and "gc", so a passed check is not repeated on later launches. When the check fails, or
 * cannot run and the cached result is a failure, it has the active menu controller load the
 * "notgenuine" menu.
 */
using UnityEngine;
using System.Collections;

public class AndroidLVL : MonoBehaviour
{   

    public AndroidLVL()
    {

    }
    /// <summary>
    /// Yielding null resumes on the next frame, so the check runs one frame after this object
    /// starts.
    /// </summary>
    IEnumerator Start()
    {
        yield return null;
        CheckLicense();
    }

    static void CheckLicense()
    {
        // "gn" defaults to 1, so this flag is true both before any check and after a genuine
        // result, and false only after a recorded failure.
        bool useIsNotGenuine = PlayerPrefs.GetInt("gn", 1) == 1;
        bool lVLCheckCompleted = PlayerPrefs.GetInt("gc", 0) == 1;
        Debug.Log(useIsNotGenuine);
        
        // Only a cached pass ("gc" 1 and "gn" 1) skips the check, so a recorded failure is checked
        // again on every launch and a later genuine result can clear it.
        if (!lVLCheckCompleted || !useIsNotGenuine)
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                // Check if this platform supports genuine check
                if (Application.genuineCheckAvailable)
                {
                    // Check the "Genuine" status
                    if (Application.genuine)
                    {
                        // Your app is genuine.
                        Debug.Log("License - Genuine");
                        PlayerPrefs.SetInt("gn", 1);
                        PlayerPrefs.SetInt("gc", 1);
                    }
                    else
                    {
                        // The app has failed validation.
                        Debug.Log("License - Not genuine");
                        PlayerPrefs.SetInt("gn", 0);
                        PlayerPrefs.SetInt("gc", 1);
                        AnMenuController.ActiveMenuController.LoadMenu("notgenuine");
                    }
                }
                else
                {
                    // Genuine check not available on this platform
                    Debug.Log("Not Available");
                    // When no check can run, only a stored failure opens the notgenuine menu. An
                    // install never checked passes with "gc" still 0, so it retries on the next
                    // launch.
                    if(!useIsNotGenuine)
                        AnMenuController.ActiveMenuController.LoadMenu("notgenuine");
                }
            }
            else
            {
                Debug.Log("No connection");
                if(!useIsNotGenuine)
                    AnMenuController.ActiveMenuController.LoadMenu("notgenuine");
            }
        }
        else
            Debug.Log("License - Genuine Cached");
    }

   
}
