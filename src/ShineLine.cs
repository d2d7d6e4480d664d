using UnityEngine;

/// <summary>
/// 发光的线: one piece of a trail; tells its group when a player touches it, and glows.
/// </summary>
public class ShineLine : MonoBehaviour {

    public delegate void TriggerPlayer(int playerIndex);
    public event TriggerPlayer OnTriggerPlayer;

    public int m_PlayerIndex = -1;     // 0, 1

    private bool m_IsDead = false;

    public void Init(int playerIndex)
    {
        m_PlayerIndex = playerIndex;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Only players count; a dead piece triggers no more.
        PlayerCtrl player = other.GetComponent<PlayerCtrl>();
        if (!m_IsDead && player != null && OnTriggerPlayer != null)
        {
            OnTriggerPlayer(player.m_PlayerIndex);
        }
    }

    /// <summary>
    /// Sets the glow, the sprite's alpha.
    /// </summary>
    public void ChangeGlow(float value)
    {
        SpriteRenderer sprite = GetComponent<SpriteRenderer>();
        Color color = sprite.color;
        color.a = value;
        sprite.color = color;
    }

    public void FinishComplete()
    {
        ChangeGlow(1.0f);
    }

    public void Die()
    {
        m_IsDead = true;
    }
}
