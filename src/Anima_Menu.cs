using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Menu screen: blinks one of two arrow masks every half second, and Return starts the sparks
/// animation and then the game.
/// </summary>
public class Anima_Menu : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        InvokeRepeating("ArrowSpark", 0.0f, Arrow_Interval);

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Return))
        {
            this.Close_Menu();
        }
    }

    public void ArrowSpark()
    {
        if (Arrow_index == 1)
        {
            Arrow_index = 0;
        }
        else
        {
            Arrow_index = 1;
        }
        
        // masks must hold at least two entries; exactly one of the first two is shown at a time.
        masks[Arrow_index].SetActive(true);
        masks[1 - Arrow_index].SetActive(false);
    }

    public void Close_Menu()
    {
        Animator AnimaSparks = this.transform.Find("sparks").GetComponent<Animator>();
        AnimaSparks.SetBool("spark", true);


        // Images under "sparks" are switched on here so they show only once the menu is closing.
        Image[] sparks = this.transform.Find("sparks").GetComponentsInChildren<Image>();
        foreach (Image child in sparks)
        {
            child.enabled = true;
        }

        // The game starts once the sparks have played.
        Invoke("Start_Game", Sparks_Time);
    }

    public void Start_Game()
    {
        GameManager.getInstance.GameST = GameManagerState.GameState_Game;
    }

    private int Arrow_index = 0;
    public GameObject[] masks;
    float Arrow_Interval = 0.5f;
    float Sparks_Time = 1.0f;
}
