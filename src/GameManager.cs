/*
 * Keeps the match flow in one object that survives scene loads. Setting GameST runs the entry step
 * for battle or game over, and each entry step loads the matching scene. In the game state, Update
 * counts the match clock down; at zero it switches to game over, which records both players'
 * scores before the over scene loads. Logo and title states have no entry work here.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public static GameManager getInstance
    {
        get
        {
            return m_Instance;
        }
    }

    private static GameManager m_Instance = null;

    // Use this for initialization
    void Awake()
    {
        m_Instance = this;

        GameObject.DontDestroyOnLoad(this.gameObject);
    }

    // Use this for initialization
    void Start()
    {
    }

    
	// Update is called once per frame
    void Update()
    {
        switch (m_GameState)
        {
            case GameManagerState.GameState_Logo:

                break;

            case GameManagerState.GameState_Title:

                break;

            case GameManagerState.GameState_Game:
                m_CurGameTime -= Time.deltaTime;

                if (m_CurGameTime <= 0)
                {
                    // Assigning through the property runs EnterGameOver, and once the state has
                    // changed the countdown stops after this frame.
                    GameST = GameManagerState.GameState_GameOver;
                }

                break;

            case GameManagerState.GameState_GameOver:

                break;
        }

    }

    public GameManagerState GameST
    {
        get { return m_GameState; }
        // Entry work runs on every assignment, even of the current state, so setting the game
        // state twice reloads the battle scene and resets the clock.
        set
        {
            m_GameState = value;

            switch (m_GameState)
            {
                case GameManagerState.GameState_Logo:
                    
                    break;

                case GameManagerState.GameState_Title:

                    break;

                case GameManagerState.GameState_Game:
                    EnterGame();
                    break;

                case GameManagerState.GameState_GameOver:
                    EnterGameOver();
                    break;
            }
        }
    }

    private GameManagerState m_GameState;

    public void EnterLogo()
    {

    }

    public void EnterTitle()
    {

    }

    public void EnterGame()
    {
        SceneManager.LoadScene("Scene/BattleScene");
        m_CurGameTime = GameTime;
    }

    public void EnterGameOver()
    {
        // Scores are copied into fields of this surviving manager, where the over screen reads
        // them after the battle scene is gone.
        Player1FinalScore = PlayerManager.getInstance.GetPlayer(0).GetScore;
        Player2FinalScore = PlayerManager.getInstance.GetPlayer(1).GetScore;
        SceneManager.LoadScene("Scene/over");
    }

    public void OnLoadBattleScene()
    {
        PlayerManager.getInstance.CreatePlayers(2);
    }
    private float GameTime = 120f;
    public float m_CurGameTime = 120f;


    public int Player1FinalScore;
    public int Player2FinalScore;
}
