/// <summary>
/// The type of Spawner's teamBreakableCollections, which nothing reads yet.
/// </summary>
[System.Serializable]
public class TeamBreakableCollection
{
}
