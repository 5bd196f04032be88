using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's scene is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the example's match scene with the example's own commands.
static class Play
{
    public static void Run(params string[] lines)
    {
        foreach (string line in lines) MatchScene.Run(line);
    }

    // Pads 1 to 4 join (players 1 and 3 on the first team, 2 and 4 on the second) and pad 1 starts.
    public static void Start()
    {
        MatchScene.Build();
        Run("press 1 a", "press 2 a", "press 3 a", "press 4 a", "wait 0.1", "press 1 start", "wait 0.1");
    }

    public static State State => Singleton<GameManager>.Instance.state;

    public static PlayerModel Player(int id) => Object.FindObjectsOfType<PlayerModel>().Single(p => p.playerID == id);

    public static GameObject Find(string name) => GameObject.Find(name);
}
