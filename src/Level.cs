/*
 * Base for the levels. Awake registers ActiveLevel and fetches the Aircraft. Start runs the
 * terrain and weather hooks, then InitMission places the aircraft from the Start fields, sets
 * PLAYING, marks the aircraft SPAWNING and enters the first step. Update adds to LevelTime and
 * either ends the game once the aircraft is wrecked or updates CurrentStep. Win and GameOver
 * change the state, hide the GUI and load a menu through AnMenuController.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Base of every level: places the aircraft, runs the Steps in order, and ends the mission with a
/// win after the last step or a game over.
/// </summary>
public class Level : MonoBehaviour
{
    public static Level ActiveLevel;

    public GameObject Gui;
    public GameObject GUIControls;
    public GameObject MainCamera;
    public GameObject Shadow;
    public GameObject ActiveAircraftGo;

    public float StartX;
    public float StartY;
    public float StartZ;
    public float StartRotationY;
    public float StartSpeed;
    public float StartPotenza;
    public eGearState StartCarrello = eGearState.UP;
    public string NextLevel = string.Empty;

    [HideInInspector]
    public Aircraft ActiveAircraft;
    [HideInInspector]
    public Weapon ActiveAircraftWeapon;
    [HideInInspector]
    public List<LevelStep> Steps = new List<LevelStep>();
    [HideInInspector]
    public LevelStep CurrentStep;
    [HideInInspector]
    public List<GameObject> ReplayObjectList = new List<GameObject>();
    [HideInInspector]
    public TargetTag RadarCurrentWaypoint;
    [HideInInspector]
    public TargetTag RadarCurrentTarget;
    [HideInInspector]
    public bool CombactMode = false;
    [HideInInspector]
    public bool TargetAcquired = false;
    [HideInInspector]
    public bool Recording = false;
    [HideInInspector]
    public float LevelScore = 0;
    [HideInInspector]
    public float LevelTime = 0;
    [HideInInspector]
    public int BestScore = 0;
    [HideInInspector]
    public float BestSavedTime = 0;

    /// <summary>
    /// This starts at -1 so the first NextStep lands on 0. With no Steps, that first call wins at
    /// once and CurrentStep stays unset, but Update then stops at its state check.
    /// </summary>
    private int currentStepIndex = -1;
    /// <summary>
    /// messagesAsked numbers each ShowMessage call, and lastMessageShown holds the number of the
    /// message most recently displayed.
    /// </summary>
    private int messagesAsked = 0, lastMessageShown = 0;

    protected virtual void Awake()
    {
        ActiveLevel = this;
        // ActiveAircraftGo must already be assigned, as Scene.Build does before activation.
        ActiveAircraft = ActiveAircraftGo.GetComponent<Aircraft>();
    }

    protected virtual void Start()
    {
        LoadTerrain();
        LoadWeatherSet();
        InitMission();
    }

    protected virtual void LoadTerrain()
    {
    }

    protected virtual void LoadWeatherSet()
    {
    }

    public virtual void InitMission()
    {
        Master.GameState = eGameState.PLAYING;
        ActiveAircraftGo.transform.position = new Vector3(StartX, StartY, StartZ);
        ActiveAircraftGo.transform.eulerAngles = new Vector3(0, StartRotationY, 0);
        ActiveAircraftGo.GetComponent<Rigidbody>().velocity = ActiveAircraftGo.transform.forward * StartSpeed;
        // This requires the InputManager to have awoken first.
        InputManager.ActiveInputManager.Potenza = StartPotenza;
        if (StartCarrello == eGearState.DOWN || StartCarrello == eGearState.TODOWN)
        {
            ActiveAircraft.LandingGearState = eGearState.DOWN;
            ActiveAircraft.ShowLandingGears();
        }
        else
        {
            ActiveAircraft.LandingGearState = eGearState.UP;
            ActiveAircraft.HideLandingGears();
        }
        // SPAWNING makes Aircraft.FixedUpdate ignore the placement jump when it measures speed.
        ActiveAircraft.Stato = eAereoState.SPAWNING;
        SetGUIEnabled(true);
        // This comes last, after PLAYING is set, because Win may change the state here.
        NextStep();
    }

    protected virtual void Update()
    {
        if (Master.GameState != eGameState.PLAYING)
            return;
        LevelTime += Time.deltaTime;
        // The wreck check comes first, so a wrecked aircraft never updates the current step.
        if (ActiveAircraft.Wrecked)
            GameOver("Mission Failed. Your aircraft has been destroyed.");
        else
            CurrentStep.Update();
    }

    public void NextStep()
    {
        currentStepIndex++;
        if (currentStepIndex >= Steps.Count)
        {
            Win();
            return;
        }
        CurrentStep = Steps[currentStepIndex];
        CurrentStep.Start();
        // The waypoint is the first TargetTag under the step's TargetGO. Only a
        // LevelStep_DestroyTarget step also makes it the radar target.
        RadarCurrentWaypoint = CurrentStep.TargetGO != null ? CurrentStep.TargetGO.GetComponentInChildren<TargetTag>() : null;
        CombactMode = CurrentStep is LevelStep_DestroyTarget;
        RadarCurrentTarget = CombactMode ? RadarCurrentWaypoint : null;
        StateManager.ActiveStateManager.SetTargetName(CurrentStep.TargetName);
    }

    public virtual void Win()
    {
        Master.GameState = eGameState.WIN;
        SetGUIEnabled(false);
        AnMenuController.ActiveMenuController.LoadMenu(MenuInGame_Win);
    }

    public void GameOver(string message)
    {
        // Only the first end counts: a later call, or one made after Win, changes nothing.
        if (Master.GameState != eGameState.PLAYING)
            return;
        Master.GameState = eGameState.GAMEOVER;
        ShowMessage(message, 0);
        SetGUIEnabled(false);
        AnMenuController.ActiveMenuController.LoadMenu(MenuInGame_Gameover);
    }

    /// <summary>
    /// Both menus are named "gameover" unless a level overrides these names.
    /// </summary>
    protected virtual string MenuInGame_Gameover
    {
        get { return "gameover"; }
    }

    protected virtual string MenuInGame_Win
    {
        get { return "gameover"; }
    }

    public virtual void SetGUIEnabled(bool enabled)
    {
        if (Gui != null)
            Gui.active = enabled;
        if (GUIControls != null)
            GUIControls.active = enabled;
    }

    /// <summary>
    /// Repairs and rearms the aircraft: at the start of a mission, and after each stop at a base.
    /// </summary>
    public void Ricarica(bool atStart)
    {
        ActiveAircraft.Health = ActiveAircraft.InitialHealth;
        GUIHealth health = Gui.GetComponentInChildren<GUIHealth>();
        if (health != null)
            health.UpdateHealth();
        // This removes the previous weapons clone before a fresh one is instantiated from the
        // prefab.
        GameObject weapons = GameObject.Find("Weapons(Clone)");
        if (weapons != null)
            Destroy(weapons);
        weapons = (GameObject)Instantiate(Resources.Load("Weapons"));
        ActiveAircraftWeapon = weapons.GetComponent<Weapon>();
        if (!atStart)
            FindObjectOfType<AudioRadio>().AddAudioOkMessage();
    }

    public void ShowMessage(string message, float delay)
    {
        // The pre-increment numbers the first message 1.
        StartCoroutine(ShowMessageAfter(message, delay, ++messagesAsked));
    }

    // A delayed message is dropped when a later one has been shown meanwhile.
    private IEnumerator ShowMessageAfter(string message, float delay, int number)
    {
        if (delay > 0)
            yield return new WaitForSeconds(delay);
        // Message 1 asked with a delay of 3, then message 2 with no delay: 2 shows at once and
        // sets lastMessageShown to 2, so 1 is dropped when its wait ends.
        if (lastMessageShown > number)
            yield break;
        lastMessageShown = number;
        GameObject.Find("GUIMessage").GetComponent<GUIText>().text = message;
    }

    protected GameObject FindGO(GameObject parent, string name)
    {
        // The search covers the parent itself and returns the first match found.
        foreach (Transform child in parent.GetComponentsInChildren<Transform>())
        {
            if (child.name == name)
                return child.gameObject;
        }
        return null;
    }
}
