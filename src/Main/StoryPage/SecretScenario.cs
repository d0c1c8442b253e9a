/*
 * Lists every character secret as a thumbnail grid and keeps the set of already-seen secret ids in
 * PlayerPrefs. Start wires the back button and launches BELScenarioEndingStartLogic. Its callback
 * rebuilds the grid whether or not it succeeded. RefreshGrid destroys the previous thumbnails,
 * creates one per secret and marks a secret as new when its id is missing from the stored list.
 * SecretScenarioThumb calls AddNewSecretId after a thumbnail is opened, and the secret detail
 * dialog calls RefreshGrid after a secret is opened.
 */
using Game.Api.Model;
using Game.Common;
using Game.Common.Api.BusinessEntities;
using Game.Common.Data;
using Game.Common.Factory;
using Game.Common.Scene;
using Game.Common.Scroll;
using Game.Common.Sound;
using Game.Common.View;
using Game.Scenario;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MCharacterSecretInfo = Game.Api.Model.PlayerSignIn.MCharacterSecretInfo;

namespace Game.Main.StoryPage
{
    /// <summary>
    /// 秘密劇本
    /// </summary>
    public class SecretScenario : GridDisplay
    {
        /// <summary>
        /// 已讀秘密ID的儲存鍵。
        /// </summary>
        private const string secretIdStrKey = "SECRETID";

        /// <summary>
        /// 图板
        /// </summary>
        public GameObject grid;

        /// <summary>
        /// 返回按钮
        /// </summary>
        public Button backBtn;

        /// <summary>
        /// 無秘密文本
        /// </summary>
        public GameObject noneSecretText;

        /// <summary>
        /// 臨時表
        /// </summary>
        private List<GameObject> tempList = new List<GameObject>();

        /// <summary>
        /// 寬度
        /// </summary>
        private float width = 500.0f;

        /// <summary>
        /// 高度
        /// </summary>
        private float height = 430.0f;

        /// <summary>
        /// 开始回合前初始化。
        /// </summary>
        private void Start()
        {
            // 返回按键按下处理程序
            backBtn.onClick.AddListener(BackBtnClickHandler);

            // 结局开始逻辑
            BELScenarioEndingStartLogic scenarioEndingStart = gameObject.AddComponent<BELScenarioEndingStartLogic>();

            // 功能设置
            scenarioEndingStart.functionDel = EndingStartFinish;

            // 启动
            scenarioEndingStart.launch = true;
        }

        /// <summary>
        /// 启动结局完成
        /// </summary>
        /// <param name="succeed">成功</param>
        /// <param name="obj">回应物件</param>
        private void EndingStartFinish(bool succeed, object obj)
        {
            // 刷新网格
            RefreshGrid();
        }

        /// <summary>
        /// 刷新网格
        /// </summary>
        public void RefreshGrid()
        {
            // 遍历列表中的每一项
            foreach (GameObject item in tempList)
            {
                // 消灭
                Destroy(item);
            }

            // 清空
            tempList.Clear();

            // 角色秘密字典
            Dictionary<int, MCharacterSecretInfo> characterSecretDictionary = PlayerDataGetter.GetMCharacterSecretDictionary();

            // 有角色秘密
            if (characterSecretDictionary != null && characterSecretDictionary.Count > 0)
            {
                // 開始
                StartCoroutine(Init(characterSecretDictionary));
            }
            else
            {
                // 没有角色秘密
                noneSecretText.SetActive(true);
            }

            // StartCoroutine runs Init synchronously up to its first yield, and every thumbnail is
            // created before that yield. So tempList.Count already holds the new count here, and
            // it is 0 when there are no secrets.
            SetHorizontalContainerWidth(grid, width, height, tempList.Count, 2);
        }

        /// <summary>
        /// 開始
        /// </summary>
        /// <returns>回报:IEnumerator</returns>
        /// <param name="characterSecretDictionary">角色的秘密字典</param>
        private IEnumerator Init(Dictionary<int, MCharacterSecretInfo> characterSecretDictionary)
        {
            // The seen list is read once per rebuild rather than once per thumbnail.
            List<int> secretIds = GetSecretIds();

            // Thumbnails are created in the dictionary's enumeration order, each parented under
            // grid.
            foreach (KeyValuePair<int, MCharacterSecretInfo> entry in characterSecretDictionary)
            {
                //秘密剧情缩图
                GameObject secretScenarioThumb = GameObjectFactory.Create("Game/Main/StoryPage/Prefab/SecretScenarioThumb", grid.transform);

                //秘密剧情缩图
                SecretScenarioThumb secretScenarioThumbScript = secretScenarioThumb.GetComponent<SecretScenarioThumb>();

                //是新的秘密
                bool isNew = false;
                // A secret is new when its id is not in the stored list. For example, with "3,7"
                // stored, secret 7 is not new and secret 9 is.
                if (!secretIds.Contains(entry.Value.m_character_secret_id))
                {
                    isNew = true;
                }

                // 设定资料
                secretScenarioThumbScript.SetData(entry.Value, isNew);

                //把秘密剧情缩图新增到清单中
                tempList.Add(secretScenarioThumb);
            }

            // All the work happens before this point. The single yield only ends the coroutine one
            // frame later.
            yield return 1;
        }

        /// <summary>
        /// 取得秘密id(s)
        /// </summary>
        /// <returns>回报:列表《int》</returns>
        private List<int> GetSecretIds()
        {
            // If nothing is stored, this list is returned empty, so every secret shows as new.
            List<int> secretIds = new List<int>();
            // PlayerPrefs.GetString returns an empty string when the key is missing.
            string ids = PlayerPrefs.GetString(secretIdStrKey);

            //有已读秘密ID
            if (!string.IsNullOrEmpty(ids))
            {
                // The stored format is ids joined by commas with no leading comma; for example,
                // "3,7" splits into "3" and "7".
                string[] idList = ids.Split(new char[1] { ',' });
                foreach (string idStr in idList)
                {
                    // Convert.ToInt32 throws FormatException for a piece that is not an integer,
                    // so the stored string must keep the plain comma-separated format.
                    secretIds.Add(Convert.ToInt32(idStr));
                }
            }

            // Duplicates in the stored string stay duplicated here; Contains still works with
            // them.
            return secretIds;
        }

        /// <summary>
        /// 设定秘密全部id(s)
        /// </summary>
        /// <param name="secretIdS">秘密的id(s)</param>
        private void SetSecretAllIds(List<int> secretIdS)
        {
            string allSecretIds = string.Empty;

            //遍历列表中的每一项
            foreach (int idInt in secretIdS)
            {
                allSecretIds = allSecretIds + "," + idInt.ToString();
            }
            PlayerPrefs.SetString(secretIdStrKey, allSecretIds.Length > 0 ? allSecretIds.Substring(1) : allSecretIds);
        }

        /// <summary>
        /// 添加新的秘密id
        /// </summary>
        /// <param name="id">秘密id</param>
        public static void AddNewSecretId(int id)
        {
            // Static so that thumbnails can record a seen id without a reference to this page.
            string idString = PlayerPrefs.GetString(secretIdStrKey);

            //id字串不为空
            if (!string.IsNullOrEmpty(idString))
            {
                // Appends to the existing list; for example, "3,7" plus 9 becomes "3,7,9". The id
                // is not checked for being present already.
                idString = idString + "," + id.ToString();
            }
            else
            {
                // The first id is written without a comma, which keeps the format that
                // GetSecretIds splits.
                idString = id.ToString();
            }

            // Only the PlayerPrefs value is changed; the thumbnails already on the grid are not
            // rebuilt by this call.
            PlayerPrefs.SetString(secretIdStrKey, idString);
        }

        /// <summary>
        /// 返回按键按下处理程序
        /// </summary>
        private void BackBtnClickHandler()
        {
            // 返回上一页
            ViewController.GetInstance().Back(null, true);
        }

        /// <summary>
        /// 启用处理
        /// </summary>
        private void OnEnable()
        {
            // 显示标头
            SceneConstant.sceneContainer.header.Show();
        }

        /// <summary>
        /// 当 Object 被 Destory 前会呼叫在这个 Unity Event Function，與 Awake 呼叫對映。
        /// </summary>
        private void OnDestroy()
        {
            // 返回按键按下处理程序
            backBtn.onClick.RemoveListener(BackBtnClickHandler);
        }
    }
}
