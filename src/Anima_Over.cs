/*
 * Drives the game-over screen. On start it shows both final scores from the GameManager and names
 * the higher scorer, while the winner label changes to a random colour every 0.4 seconds. The
 * first key press starts a three-second fade of the mask to black. After the fade the state
 * returns to title and the menu scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Anima_Over : MonoBehaviour {
    
	// Use this for initialization
	void Start () {
        InvokeRepeating("Winner_Blink", 0, 0.4f);

        colors = new Color[7]{ Color.red, Color.blue, Color.black, Color.yellow, Color.cyan, Color.green, Color.gray };

        if (GameManager.getInstance != null)
        {
            SetScores(GameManager.getInstance.Player1FinalScore, GameManager.getInstance.Player2FinalScore);

            // A tie calls neither SetWinner overload, so the winner label keeps the text it
            // already has.
            if (GameManager.getInstance.Player1FinalScore > GameManager.getInstance.Player2FinalScore)
            {
                SetWinner(1);
            }
            else if (GameManager.getInstance.Player1FinalScore < GameManager.getInstance.Player2FinalScore)
            {
                SetWinner(2);
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
        // The closing flag lets only the first key press start the fade; later presses would
        // otherwise restart the timer and delay the menu.
        if (!closing)
        {
            if (Input.anyKeyDown)
            {
                Close_Over();
            }
        }
        
        if (close_timer > 0.0f)
        {
            close_timer -= Time.deltaTime;
            Image image = this.transform.Find("mask").GetComponent<Image>();
            image.color = Color.Lerp(new Color(0.0f, 0.0f, 0.0f, 0.0f), new Color(0.0f, 0.0f, 0.0f, 1.0f), 1.0f - close_timer / close_total_time);

            if (close_timer <= 0)
            {
                this.Change_To_Menu();
            }
        }
    }

    public void Winner_Blink()
    {
        // Random.Range with int arguments excludes the upper bound, so indices 0 to 6 cover all
        // seven colours.
        winner.color = colors[Random.Range(0, colors.Length)];
    }

    public void Close_Over()
    {
        closing = true;
        close_timer = close_total_time;
    }

    public void Change_To_Menu()
    {
        // Setting the state first leaves the manager out of the game state before the menu loads;
        // without a GameManager (scene started on its own) the menu simply loads.
        if (GameManager.getInstance != null)
        {
            GameManager.getInstance.GameST = GameManagerState.GameState_Title;
        }
        SceneManager.LoadScene("Scene/Menu");
    }

    public void SetScores(int player_1, int player_2)
    {
        // PadLeft widens to three digits but never truncates: 7 becomes "007", while 1234 stays
        // "1234".
        player_1_score.text = player_1.ToString().PadLeft(3, '0');
        player_2_score.text = player_2.ToString().PadLeft(3, '0');
    }

    /// <summary>
    /// Any index other than 1 or 2 leaves the label reading "nobody".
    /// </summary>
    public void SetWinner(int winner_index)
    {
        string name = "nobody";
        if (winner_index == 1)
        {
            name = "player_1";
        }
        if (winner_index == 2)
        {
            name = "player_2";
        }
        SetWinner(name);
    }

    public void SetWinner(string winner_name)
    {
        winner.text = winner_name;
    }

    public Text player_1_score;
    public Text player_2_score;

    public Text winner;

    float close_timer = 0f;
    float close_total_time = 3f;
    bool closing = false;

    Color[] colors;
}
