public enum GameState
{
    HOME,//主菜单状态
    CARSSELECT,//选车状态
    /// <summary>
    /// PauseViewPresenter sets this once its panel appears after the delay.
    /// </summary>
    PAUSE,//暂停
    OVER,//结束
    PLAY,//游戏状态
    LEVEL//重玩当前等级
}
