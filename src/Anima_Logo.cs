/*
 * Runs the logo scene. A full-screen black mask fades from opaque to clear over three seconds,
 * then the Animator's "fire" flag is set. About 3.5 seconds later the mask fades back to black
 * over two seconds and the menu scene loads. Two countdown timers drive the fades, and each
 * triggers its next step once, on the frame it reaches zero.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Anima_Logo : MonoBehaviour {

    // Use this for initialization
    void Start () {
        open_timer = open_total_time;
    }
	
	// Update is called once per frame
	void Update () {
        if (open_timer > 0.0f)
        {
            open_timer -= Time.deltaTime;
            Image image = this.transform.Find("mask").GetComponent<Image>();
            // The blend factor t runs from 0 to 1 as the timer drains; with 1.5 s left of 3, t is
            // 0.5 and the mask's alpha is 0.5.
            image.color = Color.Lerp(new Color(0.0f, 0.0f, 0.0f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.0f), 1.0f - open_timer / open_total_time);

            if (open_timer <= 0)
            {
                Finish_Bunker_Open();
            }
        }
        if (close_timer > 0.0f)
        {
            close_timer -= Time.deltaTime;
            Image image = this.transform.Find("mask").GetComponent<Image>();
            image.color = Color.Lerp(new Color(0.0f, 0.0f, 0.0f, 0.0f), new Color(0.0f, 0.0f, 0.0f, 1.0f), 1.0f - close_timer / close_total_time);

            if (close_timer <= 0)
            {
                ChangeScene_to_Menu();
            }
        }
    }

    public void Finish_Bunker_Open()
    {
        Animator LogoAnima = GetComponent<Animator>();
        LogoAnima.SetBool("fire", true);
        Invoke("BunkerClose", 3.5f);
    }

    public void BunkerClose()
    {
        close_timer = close_total_time;
    }

    public void ChangeScene_to_Menu()
    {
        SceneManager.LoadScene("Scene/Menu");
    }

    float close_timer = 0.0f;
    float open_timer = 0.0f;
    float close_total_time = 2.0f;
    float open_total_time = 3.0f;
}
