public delegate void InitializedBreakableEvent(string id, float value, int teamIndex); // Event that is called when a breakable is finished initializing (gives player respective team color, player, etc)

public enum BreakableState
{
  /// <summary>
  /// Good is 0, so an unset BreakableState reads as Good.
  /// </summary>
  Good,
  Broken,
  Fixing
}
