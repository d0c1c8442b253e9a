using Game.Common.Scene;
using Game.Manager;
using Game.Util;
using UnityEngine;

namespace Game.Startup
{
    /// <summary>
    /// ゲーム起動
    /// </summary>
    public class GameStartup : MonoBehaviour
    {
        // ゲーム初期化
        public GameInitialization gameInitialization;

        /// <summary>
        /// 初始化 调用顺序 Awake ---> OnEnable ---> Start（只被调用一次） ---> FixedUpdate ---> Update ---> LateUpdate ---> OnDisable ---> OnDestroy
        /// </summary>
        private void Start()
        {
            // ゲームベースを初期化する
            gameInitialization.Init();

            // The SDK helper is created after the game base is initialised and before the first
            // scene load, so it exists before the splash scene runs.
            Manager.SDKTool.Instance();

            // ゲーム起動
            Load();
        }

        /// <summary>
        /// 重启动
        /// </summary>
        public void Restart()
        {
            // ヘッダーコンテナを削除する
            if (null != SceneConstant.sceneContainer.headerContainer)
            {
                // The header container is destroyed before the restore so it is not carried into
                // the restarted session.
                Object.Destroy(SceneConstant.sceneContainer.headerContainer.gameObject);
            }

            // ゲーム環境を復元する
            GameRestorer.Restore(DestroyGameObject);

            // The hash is cleared first and then read again, so the restarted session uses the
            // version file's current value rather than the previous session's.
            AppSystemInfo.ResFileVersionInfoHashCode = string.Empty;
            // ハッシュコードを取得する
            AppSystemInfo.ResFileVersionInfoHashCode = AppSystemInfo.HashCodeForVesionFile;

            // ゲーム起動
            Load();
        }

        /// <summary>
        /// ゲームオブジェクトを削除する
        /// </summary>
        /// <param name="game">ゲームオブジェクト</param>
        private void DestroyGameObject(GameObject game)
        {
            // Passed to GameRestorer.Restore as the callback for each object it removes;
            // Object.Destroy takes effect at the end of the frame, not immediately.
            Object.Destroy(game);
        }

        /// <summary>
        /// ロードする
        /// </summary>
        private void Load()
        {
            // Both a cold start and a restart enter the game through the splash scene.
            SceneConstant.sceneController.Load(SceneEnum.StartSplash);
        }
    }
}
