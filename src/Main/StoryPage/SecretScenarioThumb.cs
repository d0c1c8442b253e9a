/*
 * Renders one secret tile in the SecretScenario grid and opens its detail dialog. SetData loads
 * the secret image from the secret bundle and shows the lock when has_read is 0. It also shows the
 * new icon for unseen ids and picks the character's chibi icon and name image from the character's
 * image_resource_name. A click creates SecretDetailDlg under the UI container and records the id
 * as seen through SecretScenario.AddNewSecretId when it was new. It then gives the dialog
 * OpenSecret as a callback so the tile's lock can be updated after the secret is opened. The click
 * listener is added in Start and removed in OnDestroy.
 */
using Game.Common;
using Game.Common.Assetbundle;
using Game.Common.Factory;
using Game.Common.Language;
using Game.Common.MasterEntities;
using Game.Common.Scene;
using Game.Util;
using UnityEngine;
using UnityEngine.UI;
using Game.Api.Model;
using MCharacterSecretInfo = Game.Api.Model.PlayerSignIn.MCharacterSecretInfo;

namespace Game.Main.StoryPage
{
    /// <summary>
    /// 秘密剧情缩图
    /// </summary>
    public class SecretScenarioThumb : MonoBehaviour
    {
        /// <summary>
        /// 锁定标记。
        /// </summary>
        public GameObject locked;

        /// <summary>
        /// 秘密图像信息物件
        /// </summary>
        public GameObject secretImageInfo;

        /// <summary>
        /// 新秘密的图示。
        /// </summary>
        public Image newIcon;

        /// <summary>
        /// 角色头像图标
        /// </summary>
        public Image characterHeadIcon;

        /// <summary>
        /// 角色名称图
        /// </summary>
        public Image characterNameImage;

        /// <summary>
        /// 描述
        /// </summary>
        public Text description;

        /// <summary>
        /// 角色的秘密资讯
        /// </summary>
        private MCharacterSecretInfo characterSecretInfo;

        /// <summary>
        /// 是否为新秘密
        /// </summary>
        private bool secretIsNew;

        /// <summary>
        /// 开始回合前初始化。
        /// </summary>
        private void Start()
        {
            // 缩图按下处理程序
            secretImageInfo.GetComponent<Button>().onClick.AddListener(ItemClickHandler);
        }

        /// <summary>
        /// 设定资料
        /// </summary>
        /// <param name="characterSecretInfo">角色的秘密资讯</param>
        /// <param name="isNew">是否为新秘密</param>
        public void SetData(MCharacterSecretInfo characterSecretInfo, bool isNew)
        {
            // ItemClickHandler passes this info to the detail dialog, and OpenSecret replaces it
            // with the updated copy.
            this.characterSecretInfo = characterSecretInfo;
            // Comes from SecretScenario's seen-id check. It is cleared after the first click, so
            // the id is appended to PlayerPrefs only once per tile.
            this.secretIsNew = isNew;

            // 主角色数据
            MCharacter mCharacter = Game.Common.GlobalData.MasterData.GetMcharacter(characterSecretInfo.m_character_id);

            // 新增AssetBundleSpriteSetter
            AssetBundleSpriteSetter bundleSpriteSetter = gameObject.AddComponent<AssetBundleSpriteSetter>();

            // 建立图片
            bundleSpriteSetter.CreateSprite(AssetBundleName.secret.ToString(),
                characterSecretInfo.image_resource_name, secretImageInfo.GetComponent<Image>());

            // 锁定显示
            locked.gameObject.SetActive(characterSecretInfo.has_read == 0 ? true : false);

            // 新图标显示
            newIcon.gameObject.SetActive(secretIsNew);

            // 角色头像已设置
            characterHeadIcon.sprite = PrefabImage.Get(string.Format("Game/Main/StoryPage/Prefab/Image/common_chibiicon_{0}", mCharacter.image_resource_name));

            // 角色名称图
            characterNameImage.sprite = PrefabImage.Get(string.Format("Game/Main/StoryPage/Prefab/Image/{0}_simpleName", mCharacter.image_resource_name));

            // 图片的原始大小 设定
            characterNameImage.SetNativeSize();

            // 秘密描述
            description.text = characterSecretInfo.description;
        }

        /// <summary>
        /// 项目点击处理程序
        /// </summary>
        private void ItemClickHandler()
        {
            // 秘密的详细Dlg
            GameObject secretDetailDlg = GameObjectFactory.Create("Game/Main/StoryPage/Prefab/SecretDetailDlg", SceneConstant.UIContainer.transform);

            // 秘密的详细Dlg
            SecretDetailDlg secretDetailDlgScript = secretDetailDlg.GetComponent<SecretDetailDlg>();

            // 设定资料
            secretDetailDlgScript.SetData(characterSecretInfo);

            // 是新秘密
            if (secretIsNew)
            {
                // 添加新的秘密id
                SecretScenario.AddNewSecretId(characterSecretInfo.m_character_secret_id);

                // 秘密新
                secretIsNew = false;

                // 新图标显示
                newIcon.gameObject.SetActive(secretIsNew);
            }

            // 公開秘密
            secretDetailDlgScript.openSecret = OpenSecret;
        }

        /// <summary>
        /// 公开的秘密
        /// </summary>
        /// <param name="characterSecretInfo">角色的秘密资讯</param>
        public void OpenSecret(MCharacterSecretInfo characterSecretInfo)
        {
            // The tile keeps the updated info, so a later click passes the new has_read to the
            // dialog. Only the value 0 shows the lock; any other value hides it.
            this.characterSecretInfo = characterSecretInfo;

            // 锁定显示
            locked.gameObject.SetActive(characterSecretInfo.has_read == 0 ? true : false);
        }

        /// <summary>
        /// 当 Object 被 Destory 前会呼叫在这个 Unity Event Function，與 Awake 呼叫對映。
        /// </summary>
        private void OnDestroy()
        {
            // 缩图按下处理程序
            secretImageInfo.GetComponent<Button>().onClick.RemoveListener(ItemClickHandler);
        }
    }
}
