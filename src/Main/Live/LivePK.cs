/*
 * Starts the Live versus animation: StartPK instantiates the LivePK prefab in the animation effect
 * layer and fills its LiveAnim with both players, their names and an optional end callback.
 */
using UnityEngine;
using Game.Common.Scene;
using Game.Common.Factory;

namespace Game.Main.Live
{
    public class LivePK
    {
        /// <summary>
        /// 开始Live动画显示
        /// </summary>
        /// <param name="player1">Player1.</param>
        /// <param name="playerName1">Player name1.</param>
        /// <param name="player2">Player2.</param>
        /// <param name="playerName2">Player name2.</param>
        /// <param name="AnimOverCallBack">动画结束后的回调.</param>
        public void StartPK(GameObject player1, string playerName1, GameObject player2, string playerName2, LiveAnim.AnimOverCallBackDelegate AnimOverCallBack = null)
        {
            GameObject go = GameObjectFactory.Create("Game/Main/Live/Prefab/LivePK", SceneConstant.animeEffectContainer.transform);
            LiveAnim anim = go.GetComponent<LiveAnim>();
            // These assignments land before LiveAnim.Start runs, because Unity calls Start after
            // instantiation, before the object's first frame update.
            anim.AnimOverCallBack = AnimOverCallBack;
            anim.player1 = player1;
            anim.player2 = player2;
            anim.playerName1 = playerName1;
            anim.playerName2 = playerName2;
        }
    }
}
