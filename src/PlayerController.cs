/*
 * Reads one player's keyboard each frame and raises at most one move action through OnAction.
 * Start wires OnAction to the PlayerCtrl on the same GameObject. ControllerType 0 uses W, A, S and
 * D, type 1 uses the arrow keys, and any other value produces no action.
 */
using UnityEngine;

/// <summary>
/// 玩家配置类: reads this player's keys each frame and raises one move action for the owning
/// PlayerCtrl.
/// </summary>
public class PlayerController : MonoBehaviour
{

    public delegate void ActionDelegate(RoleAction act);

    public event ActionDelegate OnAction;

    //0 WSDA 1 上下左右
    public int ControllerType;

    // Use this for initialization
    void Start()
    {
        PlayerCtrl cachCtrl = this.gameObject.GetComponent<PlayerCtrl>();
        // Subscribing in Start means actions reach PlayerCtrl from the first Update onward, and
        // both components must sit on the same GameObject.
        OnAction += cachCtrl.Action;
    }

    // Update is called once per frame
    void Update()
    {
        InputControl();
    }

    /// <summary>
    /// 输入控制
    /// </summary>
    void InputControl()
    {
        // With no subscriber, no keys are read at all that frame.
        if (OnAction != null)
        {
            switch (ControllerType)
            {
                case 0:
                    // GetKey is true on every frame a key is held, so movement repeats while it is
                    // held. The else-if chain gives priority to up, then left, down and right, so
                    // holding W and D together moves up only.
                    if (Input.GetKey(KeyCode.W))
                    {
                        OnAction(RoleAction.RoleAction_MoveUp);
                    }
                    else if (Input.GetKey(KeyCode.A))
                    {
                        OnAction(RoleAction.RoleAction_MoveLeft);
                    }
                    else if (Input.GetKey(KeyCode.S))
                    {
                        OnAction(RoleAction.RoleAction_MoveDown);
                    }
                    else if (Input.GetKey(KeyCode.D))
                    {
                        OnAction(RoleAction.RoleAction_MoveRight);
                    }
                    break;
                case 1:
                    if (Input.GetKey(KeyCode.UpArrow))
                    {
                        OnAction(RoleAction.RoleAction_MoveUp);
                    }
                    else if (Input.GetKey(KeyCode.LeftArrow))
                    {
                        OnAction(RoleAction.RoleAction_MoveLeft);
                    }
                    else if (Input.GetKey(KeyCode.DownArrow))
                    {
                        OnAction(RoleAction.RoleAction_MoveDown);
                    }
                    else if (Input.GetKey(KeyCode.RightArrow))
                    {
                        OnAction(RoleAction.RoleAction_MoveRight);
                    }

                    break;
            }
        }
    }

}
