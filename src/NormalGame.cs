/*
 * Standard game mode: Init only adds a log after base setup, and StartGame clears the pause and
 * game-over flags and allows horizontal movement.
 */
using UnityEngine;

public class NormalGame : MainGameBase
{

    public NormalGame(int _levelID)
        : base(_levelID)
    {
        
    }

    #region 播放器接口方法

    public override void Init()
    {
        base.Init();

        Debug.Log("Noraml Game Init....");
    }

    /// <summary>
    /// 开始游戏
    /// </summary>
    public override void StartGame()
    {

		MainGameBase.GamePause = false;
		MainGameBase.GameOver = false;
        bCanHorizontalMove = true;
		
    }
    #endregion

}
