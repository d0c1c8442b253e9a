/*
 * Drives the start screen through download and sign-in. It shows the start bumper, and when its
 * start delegate fires it does one of two things. If no device id is stored, it first fetches
 * system info; otherwise it goes straight to a loading overlay and starts resource download
 * through DownLoadManager. The manager then calls back here for CSV data, a progress page, errors
 * and completion. On completion, a player without a device id goes to the prologue's first
 * registration step, and one with an id signs in; a successful sign-in loads the main scene.
 */
using Csv;
using DG.Tweening;
using Game.Common.Api.BusinessEntities;
using Game.Common.Assetbundle;
using Game.Common.Factory;
using Game.Common.GlobalData;
using Game.Common.Language;
using Game.Common.Loading;
using Game.Common.Net;
using Game.Common.Popup;
using Game.Common.Scene;
using Game.DownloadPlugin.Download.delegates;
using Game.DownloadPlugin.Download.Manager;
using Game.DownloadPlugin.Download.Model;
using Game.Main.MyPage;
using Game.Manager;
using Game.Prologue;
using Game.Scenario;
using Game.Util;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using Game.Common.Data;
using Game.DownloadPlugin.Common.Download;

namespace Game.StartSplash
{
    public class StartSplash : MonoBehaviour
    {
        /// <summary>
        /// The retry delegate that came with the last download error; DownLoadErrorCallBack uses it
        /// in preference to restarting the stored download.
        /// </summary>
        private DelegateConstants.VersionFileDownLoadError versionFileDownLoadError;
        //玩家登录逻辑
        private BELPlayerSigninLogic belPlayerSigninLogic;
        //开始按钮的容器
        private StartBumper startBumper;
        //文件下载管理类
        private DownLoadManager downloadManager;
        //长时间加载UI
        private LongDownload longLoading;
        //短时间加载UI
        private GameObject loadingUI;
        //启动界面进度条UI
        private GameObject longLoadingUI;
        //获取资源是否完成
        private bool isAssetBundleLoadComplete = false;
        //屏幕变化的时间
        private float delta;
        //下载文件类
        private DownLoad download;
        //长时间的加载UI
        private GameObject LongLoadingGameObject;
        //程序开始时间
        private System.DateTime TimeBegain;
        //程序结束时间
        private System.DateTime TimeEnd;

        /// <summary>
        /// Order matters here: the page container is created before the bumper is instantiated
        /// under it, and the disk cache is cleared before any download can start from a tap.
        /// </summary>
        void Start()
        {
            //创建页面的挡板
            GameObjectFactory.Create(SceneConstant.sceneContainer.pageContainer);
            //获取下载管理类
            downloadManager = DownLoadManager.Instance();
            //清除硬盘缓存
            Caching.CleanCache();
            //创建开始界面「開始画面」
            ShowStartupSplash();
        }
        /// <summary>
        /// 创建开始界面
        /// </summary>
        private void ShowStartupSplash()
        {
            //生成启动界面
            string prefabString = "Game/StartSplash/Prefab/StartBumper";
            // The StartBumper component is taken from the new instance so that its voidDelegate
            // can be subscribed here and unsubscribed again in SignInCompleteHandler.
            startBumper = GameObjectFactory.Instantiate(prefabString, SceneConstant.sceneContainer.pageContainer).GetComponent<StartBumper>();
            //添加监听函数
            startBumper.voidDelegate += new Game.Common.Delegate.DelegateConstant.VoidDelegate(StartButtonOnClickHandler);
            //表示出「開始画面」
            startBumper.Display();
        }
        /// <summary>
        /// 开始按钮的点击响应函数
        /// </summary>
        private void StartButtonOnClickHandler()
        {
            // A null or empty device id marks a player who has not registered yet. The same test
            // is repeated in AssetBundleDownloadComplete to choose between the prologue and
            // sign-in.
            if (string.IsNullOrEmpty(AppSystemInfo.GetPlayerDeviceId()))
            {
                //如果是第一次进入游戏先通过To服务器获取ClientSecret再走注册流程
                var logicBefor = SceneConstant.coroutine.AddComponent<BELUpdateSystemInfoLogicBefor>();
                // The logic component is added to the shared coroutine object and configured right
                // after AddComponent. GetSystemInfoFinish is its callback and leads into the same
                // download step as the else branch.
                logicBefor.shortLoading = true;
                logicBefor.functionDel = GetSystemInfoFinish;
                logicBefor.launch = true;
            }
            else
            {
                //ロード画面を表示
                loadingUI = GameObjectFactory.Create("Game/Loading/Prefab/LongLoadingUI", SceneConstant.UIContainer.transform);
                //下载启动资源
                StartDownload();
            }
        }
        /// <summary>
        /// 获取服务器信息返回
        /// </summary>
        /// <param name="succeed"></param>
        /// <param name="obj"></param>
        private void GetSystemInfoFinish(bool succeed, object obj)
        {
            //ロード画面を表示
            loadingUI = GameObjectFactory.Create("Game/Loading/Prefab/LongLoadingUI", SceneConstant.UIContainer.transform);
            //进入下载
            StartDownload();
        }
        //进入登录页面
        private void RegisterStep1Prologue()
        {
            //创建序章页面
            ProloguePage page = GameObjectFactory.Instantiate("Game/Prologue/Prefab/Prologue", SceneConstant.sceneContainer.pageContainer.transform).GetComponent<ProloguePage>();
            //设置页面状态
            page.SetData(PrologueType.RegisterStep1);
            //释放开始页面
            Destroy(startBumper.gameObject);
        }

        /// <summary>
        /// 开始下载资源
        /// </summary>
        private void StartDownload()
        {
            //设置下载参数
            ParameterData parameterData = new ParameterData();
            //下载ip
            parameterData.ipAddress = ServiceConfig.COMMON_SERVER_IP_ADDRESS;
            //版本文件路径
            parameterData.versionFilePath = ServiceConfig.RESOURCES_FILE_DIR + "vesionfile.csv";
            //csv文件的下载路径
            parameterData.assetbundleFilePath = ServiceConfig.RESOURCES_FILE_DIR;
            //是否教程
            parameterData.IsTutorial = false;
            //设置文件下载位置
            downloadManager.transform.SetParent(this.gameObject.transform);
            //初始化下载数据
            downloadManager.Init(parameterData);
            //所有数据加载完了回调
            downloadManager.onLoadCsvDataCallBack = LoadCsvDataCallBack;
            //下载资源完成回调
            downloadManager.AssetBundleDownloadComplete = AssetBundleDownloadComplete;
            //download资源界面
            downloadManager.onDownloadPageView = DownloadPageView;
            //下载错誤的回调
            downloadManager.onDownLoadError = DownLoadError;
            //开始下载
            downloadManager.StartDownload();
        }
        /// <summary>
        /// 资源组下载完成后执行的方法
        /// </summary>
        /// <param name="str">进来的bundlename</param>
        private void AssetBundleComplete(string str)
        {
            //获取主城各个模块的资源
            SceneConstant.coroutine.AddComponent<AssetBundleGetter>().Get(str, InitCompleteHandler);
        }
        /// <summary>
        /// 下载用界面加载
        /// </summary>
        /// <returns></returns>
        private GameObject initAssetBundleViewLoad()
        {
            //显示长时间Loading画面
            longLoadingUI = GameObjectFactory.Create("Game/Loading/Prefab/LongLoadingUI", SceneConstant.UIContainer.transform);
            return longLoadingUI;
        }
        /// <summary>
        /// 资源下载出问题回调
        /// </summary>
        /// <param name="error"></param>
        private void DownLoadError(string error, DownLoad download, DelegateConstants.VersionFileDownLoadError versionFileDownLoadError)
        {
            // The download and its retry delegate are stored because the popup answers later
            // through DownLoadErrorCallBack, which takes no parameters.
            this.versionFileDownLoadError = versionFileDownLoadError;
            this.download = download;
            List<ConfirmButton> lstBtn = new List<ConfirmButton>();
            lstBtn.Add(new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.OK_BTN, DownLoadErrorCallBack, true, true));

            PopupDlgController.Popup(LanguageJP.NETWORK_ERROR_DLG_TITLE, LanguageJP.NETWORK_ERROR_DLG_CONTENT, lstBtn,false);
        }

        private void DownLoadErrorCallBack()
        {
            // When the error supplied a retry delegate, that delegate is called. Otherwise the
            // stored DownLoad is restarted, which relies on DownLoadError having run first so that
            // download is set.
            if (versionFileDownLoadError != null)
            {
                versionFileDownLoadError();
            }
            else
            {
                download.StartDownLoad();
            }
        }
        /// <summary>
        /// もし存在したら、ローディング画面の表示を終了させる
        /// </summary>
        void GameStart()
        {
            if (null != longLoadingUI)
            {
                Destroy(longLoadingUI);
            }
        }
        /// <summary>
        /// 声音资源下载完成后执行的方法
        /// </summary>
        /// <param name="str"></param>

        private void SoundAssetBundleComplete(string str)
        {
            //获取声音类获取器
            AssetBundleAudioClipFetcher fetcher = AssetBundleAudioClipFetcher.GetInstance();
            fetcher.Init();
        }
        static void InitCompleteHandler(AssetBundle bundle)
        {
        }

        /// <summary>
        /// 加载完csv数据后执行的方法
        /// </summary>
        /// <param name=""></param>
        private void LoadCsvDataCallBack(string csvName, CachedCsvReader cachedCsvReader)
        {
            // Forwards each CSV that the download manager reports, keyed by its name, to
            // LoadManager.
            LoadManager.GetCsvDataHb(csvName, cachedCsvReader);
        }

        /// <summary>
        /// 加载资源界面
        /// </summary>
        private void DownloadPageView()
        {
            // Builds the progress page when the manager asks for it. The object is kept in
            // LongLoadingGameObject so that AssetBundleDownloadComplete can destroy it.
            LongLoadingGameObject = GameObjectFactory.Create("Game/Common/Prefab/LongLoading", SceneConstant.UIContainer.transform);
            // progressChangeCallBack can only be assigned after this, since it points at the
            // page's Progress method.
            longLoading = LongLoadingGameObject.GetComponent<LongDownload>();
            //进度回调
            downloadManager.progressChangeCallBack = longLoading.Progress;
        }

        /// <summary>
        /// 下载资源回调
        /// </summary>
        private void AssetBundleDownloadComplete()
        {
            // Removes the progress page from DownloadPageView. PlayerData.playerUuid is set before
            // the branch, so it holds on both paths.
            Destroy(LongLoadingGameObject);
            //记录标识符
            PlayerData.playerUuid = AppSystemInfo.GetPlayerUuid();
            // Same device-id test as in StartButtonOnClickHandler: a player without one has the
            // loading overlay and the bumper removed and is sent to the first registration step of
            // the prologue.
            if (string.IsNullOrEmpty(AppSystemInfo.GetPlayerDeviceId()))
            {
                Destroy(loadingUI);
                Destroy(startBumper.gameObject);
                RegisterStep1Prologue();
            }
            else
            {
                //登录
                SignIn();
            }
        }
        /// <summary>
        /// 登录
        /// </summary>
        private void SignIn()
        {
            // The sign-in component is added to this splash object, not to the shared coroutine
            // object, so it is destroyed together with this object.
            belPlayerSigninLogic = gameObject.AddComponent<BELPlayerSigninLogic>();
            belPlayerSigninLogic.functionDel = SignInCompleteHandler;
            belPlayerSigninLogic.shortLoading = false;
            belPlayerSigninLogic.launch = true;
        }
        /// <summary>
        /// 登录后跳转到主页
        /// </summary>
        /// <param name="succeed"></param>
        /// <param name="obj"></param>
        private void SignInCompleteHandler(bool succeed, object obj)
        {
            // On success the server-to-local time difference is recorded before the main scene
            // loads. On failure the start button is re-enabled so the player can tap again.
            if (succeed)
            {
                //设置服务器与本地时间的差值
                DateTimeUtil.SetTimeDifferenceSeconds();
                // Delegate removal matches by target and method, so a new delegate for the same
                // handler removes the one added in ShowStartupSplash.
                startBumper.voidDelegate -= new Game.Common.Delegate.DelegateConstant.VoidDelegate(StartButtonOnClickHandler);

                //进入主页
                SceneConstant.sceneController.Load(SceneEnum.Main);
            }
            else
            {
                startBumper.startButton.enabled = true;
            }
        }

        /// <summary>
        /// 玩家登录
        /// </summary>
        private void RegisterHandlerTest()
        {
            BELAuthLogic bel = gameObject.AddComponent<BELAuthLogic>();
            bel.shortLoading = false;
            bel.launch = true;
            bel.playerUuid = AppSystemInfo.GetPlayerUuid();
        }
    }
}
