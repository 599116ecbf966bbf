/*
 * Picks the follow-up mission for the current scenario, loads a weather prefab matching the
 * scenario time, and chooses which in-game menu to show on loss or win.
 */
using UnityEngine;

public class Level_Mission : Level_Scenario {
    protected string missionName;

    protected override void Awake() {
		// Mission9 and any unlisted ID get no case, so NextLevel keeps its earlier value.
		if (!Master.LiteVersion) {
			switch (Master.CurrentScenario.ID) {
				case "Mission1":
					NextLevel = "Mission2";
					break;
				case "Mission2":
					NextLevel = "Mission3";
					break;
				case "Mission3":
					NextLevel = "Mission4";
					break;
				case "Mission4":
					NextLevel = "Mission5";
					break;
				case "Mission5":
					NextLevel = "Mission6";
					break;
				case "Mission6":
					NextLevel = "Mission7";
					break;
				case "Mission7":
					NextLevel = "Mission8";
					break;
				case "Mission8":
					NextLevel = "Mission9";
					break;
			}
		} else {
			// The lite chain skips Mission3 and Mission6, so Mission2 leads to Mission4.
			switch (Master.CurrentScenario.ID) {
				case "Mission1":
					NextLevel = "Mission2";
					break;
				case "Mission2":
					NextLevel = "Mission4";
					break;
				case "Mission4":
					NextLevel = "Mission5";
					break;
				case "Mission5":
					NextLevel = "Mission7";
					break;
				case "Mission7":
					NextLevel = "Mission8";
					break;
				case "Mission8":
					NextLevel = "Mission9";
					break;
			}
		}
        base.Awake();
    }

	// load the weather set matching the scenario time
    protected override void LoadWeatherSet() {
        // The resource path is "WeatherSets/" plus the upper-cased scenario time.
        Instantiate( Resources.Load( string.Format("WeatherSets/{0}", Master.CurrentScenario.ScenarioTime.ToUpper()) ) );
    }

    protected override string MenuInGame_Gameover => "gameover";

    /// <summary>
    /// With no NextLevel set, a win shows the same "gameover" menu as a loss.
    /// </summary>
    protected override string MenuInGame_Win => string.IsNullOrEmpty(NextLevel) ? "gameover" : "winNextLevel";
}
