/// <summary>
/// 游戏状态
/// </summary>
public enum GameManagerState
{
    GameState_Logo,
    GameState_Title,
    GameState_Game,
    GameState_GameOver,
}

/// <summary>
/// 特效类型: a born or death effect in one player's colour.
/// </summary>
public enum EffectState
{
    EffectState_Born_1,
    EffectState_Born_2,
    EffectState_Die_1,
    EffectState_Die_2,
}

/// <summary>
/// 线的类型: the two sides of its cell that a line piece joins.
/// </summary>
public enum LineType
{
    LineType_LeftTAndRight,
    LineType_UpAndDown,
    LineType_LeftAndUp,
    LineType_LeftAndDown,
    LineType_RightAndUp,
    LineType_RightAndDown,
}

/// <summary>
/// 线组状态
/// </summary>
public enum LineGroupState
{
    LineGroupState_NoComplete,
    LineGroupState_Complete,
}

/// <summary>
/// 玩家动作
/// </summary>
public enum RoleAction
{
    RoleAction_MoveUp,
    RoleAction_MoveDown,
    RoleAction_MoveLeft,
    RoleAction_MoveRight,
}
