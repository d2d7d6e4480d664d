using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 玩家: moves one cell a step on the arena, draws a trail from node to node, and keeps what its
/// trails pay.
/// </summary>
public class PlayerCtrl : MonoBehaviour {

    public int m_PlayerIndex = -1;     // 0, 1

    // The arena: cells of one unit, y up, map index y * width + x; a node on every m_NodeSpace-th
    // cell both ways.
    public int m_MapWidth = 13;
    public int m_MapHeight = 9;
    public int m_NodeSpace = 4;
    public float m_StepTime = 0.1f;

    public int GetScore
    {
        get { return m_Score; }
    }

    private int m_Score = 0;
    private int m_BornNode;
    private int m_MapIndex;
    private float m_NextStepTime = 0.0f;
    private RoleAction m_LastAction;

    // The trail being drawn, and the finished ones that have not paid yet.
    private LineGroup m_CurGroup = null;
    private List<LineGroup> m_CompleteGroups = new List<LineGroup>();

    // Update is called once per frame
    void Update () {
        if (m_CurGroup != null)
        {
            m_CurGroup.ShineLines(0.3f + Mathf.PingPong(Time.time, 0.7f));

            // An unfinished trail goes unscored when its time is up; the next node left starts another.
            if (!m_CurGroup.IsAlive)
            {
                RemoveGroup(m_CurGroup);
                m_CurGroup = null;
            }
        }

        for (int i = m_CompleteGroups.Count - 1; i >= 0; --i)
        {
            if (!m_CompleteGroups[i].IsAlive)
            {
                m_CompleteGroups[i].FinishOneRound();
                RemoveGroup(m_CompleteGroups[i]);
                m_CompleteGroups.RemoveAt(i);
            }
        }
    }

    public void Init(int index, int bornNode)
    {
        m_PlayerIndex = index;
        m_BornNode = bornNode;
        Born();
    }

    /// <summary>
    /// One cell a step, at most one step each m_StepTime, never off the arena.
    /// </summary>
    public void Action(RoleAction act)
    {
        if (Time.time < m_NextStepTime)
        {
            return;
        }

        int x = m_MapIndex % m_MapWidth;
        int y = m_MapIndex / m_MapWidth;
        switch (Side(act))
        {
            case 1: --x; break;
            case 2: ++x; break;
            case 4: ++y; break;
            default: --y; break;
        }

        // 画线时不能直接回头
        bool back = m_CurGroup != null && Side(act) == Opposite(Side(m_LastAction));
        if (x < 0 || x >= m_MapWidth || y < 0 || y >= m_MapHeight || back)
        {
            return;
        }

        m_NextStepTime = Time.time + m_StepTime;
        int from = m_MapIndex;
        m_MapIndex = y * m_MapWidth + x;
        transform.position = CellPosition(m_MapIndex);

        if (m_CurGroup == null)
        {
            // 离开节点开始画线
            if (IsNode(from))
            {
                m_CurGroup = new GameObject("LineGroup").AddComponent<LineGroup>();
                m_CurGroup.InitGroup(m_PlayerIndex);
                m_CurGroup.OnAddScore += AddScore;
                m_CurGroup.StartLineGroup(from);
            }
        }
        else
        {
            // The cell just left joins the side it was entered by and the side it is left by.
            ShineLine line = m_CurGroup.AddLine(GetLineType(Opposite(Side(m_LastAction)) | Side(act)));
            if (line)
            {
                line.transform.position = CellPosition(from);
            }

            if (IsNode(m_MapIndex))
            {
                EndGroup();
            }
        }

        m_LastAction = act;
    }

    public void PlayerDie()
    {
        // Its finished trails stay.
        if (m_CurGroup != null)
        {
            RemoveGroup(m_CurGroup);
            m_CurGroup = null;
        }
        Born();
    }

    void Born()
    {
        m_MapIndex = m_BornNode;
        transform.position = CellPosition(m_BornNode);
        EffectManager.getInstance.BornEffect(m_PlayerIndex == 0 ? EffectState.EffectState_Born_1 : EffectState.EffectState_Born_2, transform.position);
    }

    void EndGroup()
    {
        // 同样两个节点之间已有完成的线: the new one pays nothing.
        foreach (LineGroup group in m_CompleteGroups)
        {
            if (group.IsSameStartAndEndNode(m_CurGroup.NodeID[0], m_MapIndex))
            {
                RemoveGroup(m_CurGroup);
                m_CurGroup = null;
                return;
            }
        }

        m_CurGroup.EndLineGroup(m_MapIndex);
        m_CompleteGroups.Add(m_CurGroup);
        m_CurGroup = null;
    }

    void RemoveGroup(LineGroup group)
    {
        group.DestoryLines();
        GameObject.Destroy(group.gameObject);
    }

    void AddScore(int sc)
    {
        m_Score += sc;
    }

    bool IsNode(int mapIndex)
    {
        return mapIndex % m_MapWidth % m_NodeSpace == 0 && mapIndex / m_MapWidth % m_NodeSpace == 0;
    }

    Vector3 CellPosition(int mapIndex)
    {
        return new Vector3(mapIndex % m_MapWidth, mapIndex / m_MapWidth, 0.0f);
    }

    // The side of a cell that a step leaves by: left 1, right 2, up 4, down 8.
    static int Side(RoleAction act)
    {
        switch (act)
        {
            case RoleAction.RoleAction_MoveLeft: return 1;
            case RoleAction.RoleAction_MoveRight: return 2;
            case RoleAction.RoleAction_MoveUp: return 4;
            default: return 8;
        }
    }

    static int Opposite(int side)
    {
        return side < 4 ? 3 - side : 12 - side;
    }

    static LineType GetLineType(int sides)
    {
        switch (sides)
        {
            case 3: return LineType.LineType_LeftTAndRight;
            case 12: return LineType.LineType_UpAndDown;
            case 5: return LineType.LineType_LeftAndUp;
            case 9: return LineType.LineType_LeftAndDown;
            case 6: return LineType.LineType_RightAndUp;
            default: return LineType.LineType_RightAndDown;
        }
    }
}
