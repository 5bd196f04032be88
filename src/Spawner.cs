/*
 * The serializable key/value types pair a string key with a breakable prefab or with a list of
 * positions. On each round start, Spawner makes one player per entry in every team's player
 * dictionary, going team by team. A running index picks each player's prefab and spawn position,
 * and each new player is given its id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class BreakableKeyValue
{
    public string key;
    public GameObject value;
}
[Serializable]
public class BreakablePosKeyValue
{
    public string key;
    public List<Vector3> posArray;
}
public class Spawner : MonoBehaviour
{
    public GameObject[] m_playerPrefabs;
    public Vector3[] m_playerSpawnPositions;
    public TeamBreakableCollection[] teamBreakableCollections;
    /// <summary>
    /// Upper bound on the running index; the prefab and position arrays need at least as many
    /// entries as there are players.
    /// </summary>
    private static int MAX_PLAYER = 4;

    void OnEnable()
    {
        Singleton<EventManager>.Instance.onRoundStart += SpawnPlayers;
    }

    void OnDisable()
    {
        Singleton<EventManager>.Instance.onRoundStart -= SpawnPlayers;
    }

    void SpawnPlayers()
    {
        int playersPosArrayIndex = 0;
        List<TeamGameState> states = Singleton<GameManager>.Instance.state.teamStates;
        foreach (TeamGameState state in states)
        {
            // Enumeration order decides each player's slot: team 0 with ids 1 and 3, then team 1
            // with id 2, uses slots 0, 1 and 2.
            foreach (int playerid in state.players.Keys)
            {
                // Checked before indexing, so a fifth player throws an exception, while players
                // already spawned this round stay in the scene.
                if (playersPosArrayIndex >= MAX_PLAYER)
                {
                    throw new ArgumentOutOfRangeException("This game supports only 4 players");
                }
                GameObject player = Instantiate(m_playerPrefabs[playersPosArrayIndex]);
                player.GetComponent<PlayerModel>().initialize(playerid);
                // The post-increment moves to the next slot only after this player's prefab and
                // position are taken.
                Vector3 spawnPos = m_playerSpawnPositions[playersPosArrayIndex++];
                player.transform.position = spawnPos;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
