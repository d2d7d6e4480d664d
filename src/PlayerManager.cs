using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 玩家管理: creates the players in the battle scene and finds them by index.
/// </summary>
public class PlayerManager : MonoBehaviour {

    public static PlayerManager getInstance
    {
        get
        {
            return m_Instance;
        }
    }

    private static PlayerManager m_Instance = null;

    void Awake()
    {
        m_Instance = this;
    }

    public void CreatePlayers(int count)
    {
        for (int i = 0; i < count; ++i)
        {
            PlayerCtrl player = GameObject.Instantiate(m_PlayerPrefabs[i]).GetComponent<PlayerCtrl>();
            player.Init(i, m_BornNodes[i]);
            m_Players.Add(player);
        }
    }

    /// <summary>
    /// Returns null for an index it does not hold.
    /// </summary>
    public PlayerCtrl GetPlayer(int index)
    {
        if (index < 0 || index >= m_Players.Count)
        {
            return null;
        }
        return m_Players[index];
    }

    private List<PlayerCtrl> m_Players = new List<PlayerCtrl>();

    public GameObject[] m_PlayerPrefabs;
    // Map indices of the nodes at opposite corners of the arena, player 0's first.
    public int[] m_BornNodes = new int[2] { 0, 116 };
}
