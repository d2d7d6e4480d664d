using UnityEngine;

/// <summary>
/// 声音管理: made on first use and kept across scenes; plays the background music.
/// </summary>
public class SoundManager : MonoBehaviour {

    public static SoundManager getInstance()
    {
        if (!m_Instance)
        {
            GameObject go = new GameObject("SoundManager");
            go.AddComponent<AudioSource>();
            go.AddComponent<SoundManager>();
        }
        return m_Instance;
    }

    private static SoundManager m_Instance = null;

    void Awake()
    {
        m_Instance = this;
        GameObject.DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// Loads the clip of that name from Resources and plays it in a loop.
    /// </summary>
    public void PlayerBGM(string name)
    {
        AudioSource source = GetComponent<AudioSource>();
        source.clip = Resources.Load<AudioClip>(name);
        source.loop = true;
        source.Play();
    }
}
