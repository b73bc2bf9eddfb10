/// <summary>
/// 游戏事件返回
/// </summary>
public delegate void onGameComplete();
