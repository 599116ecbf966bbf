/*
 * Holds game-wide settings as static fields that any code reads and writes directly. Only Paused
 * notifies: its setter stores the value first, then raises PausedChanged, so handlers see the new
 * state.
 */
using UnityEngine;
using System;

/// <summary>
/// Game-wide state shared by the levels, the menus and the controls.
/// </summary>
public static class Master
{
    public static eGameState GameState = eGameState.MENU;
    public static bool IsMobile = false;
    /// <summary>
    /// Set once when the class initializes, from IsMobile's initial false, so it starts true and
    /// does not follow later changes to IsMobile.
    /// </summary>
    public static bool InputKeyboard = !IsMobile;
    public static bool IsTablet = false;
    public static bool Replay = false;
    public static bool LiteVersion = false;
    public static bool IsXPeria = false;
    public static XPeriaPhone XPeria = new XPeriaPhone();
    public static Scenario CurrentScenario;
    public static float Credits = 0;
    public static string Username = string.Empty;

    public static event EventHandler PausedChanged;
    private static bool paused = false;
    public static bool Paused
    {
        get { return paused; }
        set
        {
            paused = value;
            // Fires on every set, even when the value is unchanged, with a null sender.
            if (PausedChanged != null)
                PausedChanged(null, EventArgs.Empty);
        }
    }
}

/// <summary>
/// The phone's slide-out game pad.
/// </summary>
public class XPeriaPhone
{
    public bool PhoneControllerEnabled = false;
}
