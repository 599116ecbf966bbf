/// <summary>
/// Lists the states of the game, aircraft, gear and controls, with eGameState.PLAYING gating the
/// per-frame work of InputManager, Level and CameraSmooth.
/// </summary>
public enum eGameState { MENU, PLAYING, GAMEOVER, WIN }

// NORMALE is the aircraft in flight.
public enum eAereoState { SPAWNING, IN_VOLO, NORMALE, ATERRA, INPONTE, ATTERRATOBASE, ATTERRATOHANGAR, COLLISIONETERRA, ESPLOSO }

public enum eGearState { UP, TODOWN, DOWN, TOUP }

public enum eAnControlAlign { LEFT, RIGHT }

public enum eAnControlScaleType { SCALEBYWIDTH, SCALEBYHEIGHT }

public enum eAnPlatform { ANDROID, IOS }

public enum eMarket { GOOGLE }

public enum EasingType { Quadratic }
