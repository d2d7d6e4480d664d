using UnityEngine;

/// <summary>
/// Placed in the battle scene; on start it creates the two players and starts the background music.
/// </summary>
public class OnLoadBattleScene : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Needs a GameManager carried over from an earlier scene, otherwise this access throws.
        GameManager.getInstance.OnLoadBattleScene();
        SoundManager.getInstance().PlayerBGM("BGM");
    }

    // Update is called once per frame
    void Update()
    {

    }

}
