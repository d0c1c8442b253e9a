/*
 * Sets up the game-wide runtime before play. It applies engine settings, initializes DOTween and
 * publishes the inspector-assigned objects through SceneConstant's static fields. Each shared
 * object is passed to DontDestroyOnLoad so it survives scene loads, which lets later scenes reach
 * it through SceneConstant. It then creates the scene, scenario and animation-effect containers
 * and a mask under the UI container. Init must therefore run before code that uses
 * SceneConstant.sceneContainer or UIContainer, such as StartSplash.
 */
using Game.Common.Factory;
using Game.Common.Scene;
using Game.Main;
using Game.Scenario;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Startup
{
    public class GameInitialization : MonoBehaviour
    {
        //整个游戏的启动类
        public GameStartup gameStartup;
        //启动时的携程容器
        public GameObject coroutine;
        //加载场景类
        public SceneController sceneController;
        //游戏的画布
        public Canvas canvas;
        //游戏的整个触屏管理类
        public EventSystem eventSystem;
        //游戏的UI容器
        public GameObject UIContainer;
        //点击效果容器
        public GameObject tapEffectContainer;
        //Debuger
        public GameObject debuger;
        //调试器
        public GameDebuger gameDebuger;
        //ルートカメラ
        public Camera camera;

        /// <summary>
        /// ゲーム開始前の初期化処理
        /// </summary>
        public void Init()
        {
            // Rendering is capped at 60 fps, the app does not keep running in the background, and
            // only one touch at a time is reported.
            Application.targetFrameRate = 60;
            //アプリケーションがバックグラウンドで動作しているかを判定
            Application.runInBackground = false;

            //セッティング
            Input.multiTouchEnabled = false;
            DG.Tweening.DOTween.Init();
            SceneConstant.gameStartup = gameStartup;
            SceneConstant.tapEffectContainer = tapEffectContainer;
            DontDestroyOnLoad(tapEffectContainer);
            //コルーチン用一時オブジェクト
            SceneConstant.coroutine = coroutine;
            DontDestroyOnLoad(coroutine);
            //シーン制御
            SceneConstant.sceneController = sceneController;
            // Passing a component to DontDestroyOnLoad keeps its whole GameObject. Unity applies
            // this only to root objects, so these objects need to sit at the scene root.
            DontDestroyOnLoad(sceneController);
            //キャンバス
            SceneConstant.canvas = canvas;
            DontDestroyOnLoad(canvas);
            //イベントシステム
            SceneConstant.eventSystem = eventSystem;
            DontDestroyOnLoad(eventSystem);
            //UI親
            SceneConstant.UIContainer = UIContainer;
            DontDestroyOnLoad(UIContainer);
            //debuger
            SceneConstant.debuger = debuger;
            DontDestroyOnLoad(debuger);

            SceneConstant.gameDebuger = gameDebuger;
            // The debugger component also gets the debug object directly, besides the reference
            // published in SceneConstant.
            gameDebuger.debuger = debuger;

            SceneConstant.tapEffectContainer = tapEffectContainer;
            DontDestroyOnLoad(tapEffectContainer);
            DontDestroyOnLoad(camera);
            //生成页面容器
            GameObject sceneContainerGameObject = GameObjectFactory.Create("Game/Main/MyPage/Prefab/SceneContainer", SceneConstant.UIContainer.transform);
            //设置页面容器
            SceneConstant.sceneContainer = sceneContainerGameObject.GetComponent<SceneContainer>();
            //生成逻辑容器
            GameObject scenarioContanerGameObject = GameObjectFactory.Create("Game/Main/MyPage/Prefab/ScenarioContainer", SceneConstant.UIContainer.transform);
            //设置逻辑容器
            SceneConstant.scenarioContainer = scenarioContanerGameObject.GetComponent<ScenarioContainer>();

            // The animation-effect container lives under UIContainer, which was kept across scene
            // loads above.
            GameObject aniamtionEffectContainer = GameObjectFactory.Create("Game/Main/MyPage/Prefab/AnimeEffectContainer", SceneConstant.UIContainer.transform);
            SceneConstant.animeEffectContainer = aniamtionEffectContainer;

            GameObject pageMask = GameObjectFactory.Create("Game/Common/Prefab/Mask", SceneConstant.UIContainer.transform);
            // The mask is moved to the last sibling index so it draws above the containers created
            // before it. With three earlier children, for example, childCount is 4 and the mask
            // goes to index 3.
            SceneConstant.mask = pageMask;
            //把挡板放到最后一个
            pageMask.transform.SetSiblingIndex(pageMask.transform.parent.childCount - 1);


            DontDestroyOnLoad(sceneContainerGameObject);
            DontDestroyOnLoad(scenarioContanerGameObject);

        }
    }
}
