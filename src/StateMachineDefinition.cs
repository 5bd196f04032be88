/// <summary>
/// Defines application and game state enums, plus a callback that receives the next state's ID as a
/// string.
/// </summary>
public enum ApplicationState
{
  Menu,
  InGame,
  GameOver,
}

public enum GameState
{
  NotStarted,
  Setup,
  PreRound,
  InRound,
  PostRound,
  GameOver
}

public delegate void StateUnitCallback(string nextStateID);
