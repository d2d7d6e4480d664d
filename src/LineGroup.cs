/*
 * Tracks one player's trail of ShineLine pieces from a start node to an end node. While the trail
 * is incomplete, a piece touched by the other player kills that player, and the pieces can glow.
 * EndLineGroup fixes the score, marks the trail complete and sets ten seconds of life.
 * FinishOneRound passes the score to OnAddScore subscribers. Life counts down every frame from
 * five seconds, so IsAlive turns false after five seconds unless EndLineGroup has reset it.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 线组: one player's trail from a start node to an end node; unfinished trails kill the rival,
/// finished ones score.
/// </summary>
public class LineGroup : MonoBehaviour {

    public delegate void AddScore(int sc);
    public event AddScore OnAddScore;

    private int m_Score;

    public bool IsAlive
    {
        get { return m_CurLifeTime > 0.0f; }
    }
    private List<ShineLine> m_Lines = new List<ShineLine>();

    public int[] NodeID = new int[2]; 
    private readonly float ScoreCoefficient = 0.01f;

    public int m_PlayerIndex = -1;     // 0, 1

    private readonly float MaxLifeTime = 10.0f;
    private float m_CurLifeTime = 5.0f;
    private LineGroupState m_State = LineGroupState.LineGroupState_NoComplete;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        m_CurLifeTime -= Time.deltaTime;
	}

    private void FixedUpdate()
    {

    }

    public void InitGroup(int index)
    {
        m_PlayerIndex = index;

    }

    public ShineLine AddLine(LineType type)
    {
        // InitGroup must run first: the player index picks the prefab set, and the default -1
        // would take the second player's set.
        ShineLine cachLine = LineFactory.getInstance.BuildLine(type, m_PlayerIndex);
        if (cachLine)
        {
            cachLine.Init(m_PlayerIndex);
            m_Lines.Add(cachLine);

            // Every added piece reports touches to this group, which decides whether the touching
            // player dies.
            cachLine.OnTriggerPlayer += OnTriggerPlayer;
        }

        return cachLine;
    }

    /// <summary>
    /// 销毁所有线
    /// </summary>
    public void DestoryLines()
    {
        foreach (ShineLine line in m_Lines)
        {
            line.Die();
            if (this.m_PlayerIndex == 0)
            {
                // Player 0's pieces use the first die effect and any other index uses the second,
                // spawned at each piece's position before the piece is destroyed.
                EffectManager.getInstance.BornEffect(EffectState.EffectState_Die_1, line.transform.position);
            }
            else
            {
                EffectManager.getInstance.BornEffect(EffectState.EffectState_Die_2, line.transform.position);
            }

            UnityEngine.Object.Destroy(line.gameObject);
        }
        // The list is cleared after the loop, since removing items inside the foreach would break
        // enumeration.
        m_Lines.Clear();
    }


    public void OnTriggerPlayer(int playerIndex)
    {
        // Touches by the group's own player, and any touch on a completed trail, are ignored.
        if (this.m_PlayerIndex != playerIndex && m_State == LineGroupState.LineGroupState_NoComplete)
        {
            PlayerCtrl player = PlayerManager.getInstance.GetPlayer(playerIndex);
            if (player != null)
            {
                player.PlayerDie();
            }
        }
    }

    public void StartLineGroup(int mapIndex)
    {
        NodeID[0] = mapIndex;
        // Resetting the state lets a completed group be started again.
        m_State = LineGroupState.LineGroupState_NoComplete;
    }
    public void EndLineGroup(int mapIndex)
    {
        NodeID[1] = mapIndex;

        // The score is the piece count plus one hundredth of it, truncated: 40 pieces give 40 + 0
        // = 40, and 250 give 250 + 2 = 252.
        m_Score = m_Lines.Count + (int)(m_Lines.Count * ScoreCoefficient);
        m_State = LineGroupState.LineGroupState_Complete;

        // Completing refills life to the full ten seconds, however much time was left.
        m_CurLifeTime = MaxLifeTime;

        foreach (ShineLine line in m_Lines)
        {
            line.FinishComplete();
        }
    }

    int GetFB(int index)
    {
        int[] addorder = new int[index];

        addorder[0] = 1;
        addorder[1] = 1;

        for (int i = 2; i < index; ++i)
        {
            addorder[i] = addorder[i - 1] + addorder[i - 2];
        }
        return addorder[index - 1];
    }

    /// <summary>
    /// Node order does not matter: with NodeID {3, 7}, both (3, 7) and (7, 3) match, but (3, 3)
    /// does not.
    /// </summary>
    public bool IsSameStartAndEndNode(int node1, int node2)
    {
        if (node1 == NodeID[0] && node2 == NodeID[1])
        {
            return true;
        }

        if (node1 == NodeID[1] && node2 == NodeID[0])
        {
            return true;
        }

        return false;
    }

    public void ShineLines(float value)
    {
        if (m_State == LineGroupState.LineGroupState_NoComplete)
        {
            foreach (ShineLine line in m_Lines)
            {
                line.ChangeGlow(value);
            }
        }
    }

    public void FinishOneRound() 
    {
        OnAddScore(m_Score);
    }
}
