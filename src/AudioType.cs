/// <summary>
/// Lists audio kinds; TotalClip comes last, with value 2, the count of the members before it.
/// </summary>
public enum AudioType
{
  IntroBackground,
  BackGround,
  TotalClip
}
