/*
 * One day cell in the login bonus calendar. SetData draws the day number and the reward image,
 * which is either a plain item sprite or a jacket material sprite from an asset bundle. It also
 * draws a received stamp when isGet is already set. Tapping the cell opens a detail popup while
 * the owning dialog's isCanClick flag is true, and clears that flag so no second popup can open.
 * ConfirmClick restores the flag and destroys the popup. BonusGetAnima plays the stamp animation
 * for the day just received.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Game.Common.Factory;
using Game.Common.Api.Model;
using Game.Common.Scene;
using Game.Common.GlobalData;
using Game.Common.Assetbundle;
using Game.Common.MasterEntities;
using DG.Tweening;

namespace Game.Main.Present
{
    public class LoginBonusItemScript : MonoBehaviour, IEventSystemHandler, IPointerClickHandler
    {
        public Image dateNumImage;//登陆bonus的顺位图标
        public Image bonusitem;//bonus图标
        public Image bonusItemJacket;//折花图标
        public Image  bonusGet;//领取图标
        [HideInInspector]
        public LoginBonusDlgScript loginBonusDlg;//logobonus弹出框
        [HideInInspector]
        public bool isGet;//是否已领取
        /// <summary>
        /// Kept so ConfirmClick can destroy the popup that this cell opened.
        /// </summary>
        private GameObject loginBonusDetailPopup;//logobonus详细弹出框
        private BELLoginBonusInfo loginBonusDetail;//logobonus数据
        /// <summary>
        /// logobonus的数据设置
        /// </summary>
        /// <param name="dateNumber">顺位</param>
        /// <param name="loginBonus">logobonus数据</param>
        public void SetData(int dateNumber, BELLoginBonusInfo loginBonus)
        {
            loginBonusDetail = loginBonus;
            //设置logobonus图标
            dateNumImage.sprite = Util.PrefabImage.Get("Game/Main/Present/Prefab/Image/" + dateNumber);
            // Item ids take priority over jacket material ids. Item sprites add the "Logbo_"
            // prefix to the reward's source name.
            if(loginBonus.rewardDetail.m_item_id != 0)
            {
                this.bonusitem.gameObject.SetActive(true);
                this.bonusItemJacket.gameObject.SetActive(false);
                bonusitem.sprite = Util.PrefabImage.Get("Game/Main/Present/Prefab/Image/Logbo_" + loginBonus.reward_sourcename);
            }
            else if (loginBonus.rewardDetail.m_jacket_material_id != 0)
            {
                this.bonusitem.gameObject.SetActive(false);
                this.bonusItemJacket.gameObject.SetActive(true);
                var mJacketparts = MasterData.GetMJacketMaterial(loginBonus.rewardDetail.m_jacket_material_id);
                // Material types not listed here leave the jacket image without a sprite.
                switch (mJacketparts.type)
                {
                    //  ソーシャルボタンタイプ
                    case (int)EType.special_make:
                        SetItemImage(AssetBundleName.make, mJacketparts.image_resource_name);
                        break;
                    //  顔
                    case (int)EType.special_face:
                        SetItemImage(AssetBundleName.face, mJacketparts.image_resource_name);
                        break;
                    //  体
                    case (int)EType.special_body:
                        SetItemImage(AssetBundleName.body, mJacketparts.image_resource_name);
                        break;
                    //  ロゴ
                    case (int)EType.special_logo:
                        SetItemImage(AssetBundleName.logo, mJacketparts.image_resource_name);
                        break;
                    //  背景エフェクト
                    case (int)EType.special_effect:
                        SetItemImage(AssetBundleName.effect, mJacketparts.image_resource_name);
                        break;
                    //  背景
                    case (int)EType.special_background:
                        SetItemImage(AssetBundleName.background, mJacketparts.image_resource_name);
                        break;
                }
            }
            
			// Only turns the stamp on; a false isGet does not hide a stamp that is already active.
			if (isGet)
            {
                //设置领取图标
                this.bonusGet.sprite = Util.PrefabImage.Get("Game/Main/Present/Prefab/Image/icon_Logboget");
                this.bonusGet.gameObject.SetActive(true);
            }
        }

        private void SetItemImage(AssetBundleName type, string sourcName)
        {
            // Each call adds a new setter component, which loads the sprite from the bundle named
            // after the enum value into the jacket image.
            gameObject.AddComponent<AssetBundleSpriteSetter>().CreateSprite(
              type.ToString(), 
              sourcName,
              bonusItemJacket);
        }

        void Start()
        {

        }

        /// <summary>
        /// 点击事件
        /// </summary>
        /// <param name="data"></param>
        public void OnPointerClick(PointerEventData data)
        {

            if (loginBonusDlg != null && loginBonusDlg.isCanClick)
            {
                // Cleared before opening, so taps on this or any other cell do nothing until
                // ConfirmClick runs.
                loginBonusDlg.isCanClick = false;
                loginBonusDetailPopup = GameObjectFactory.Create("Game/Main/Present/Prefab/LoginBonusDetailDlg",SceneConstant.UIContainer.transform);
                var script = loginBonusDetailPopup.GetComponent<LoginBonusDetailDlg>();
                // The popup calls this from its OK button; it does not close itself.
                script.okButtonClick = ConfirmClick;
                script.SetData(loginBonusDetail);
            }
        }

        /// <summary>
        /// 本次领取登陆bonus动画
        /// </summary>
        public void BonusGetAnima(bool isFirstLogin)
        {
            this.bonusGet.sprite = Util.PrefabImage.Get("Game/Main/Present/Prefab/Image/icon_Logboget");
            this.bonusGet.gameObject.SetActive(true);
            // The stamp starts at triple size, waits 0.6 s, then shrinks linearly to normal size
            // over 0.3 s.
            this.bonusGet.transform.localScale = new Vector3(3.0f, 3.0f, 3.0f);
            // GetComponentInParent checks the stamp's own object first, so this moves the stamp
            // itself to sibling index 2 in draw order.
            this.bonusGet.GetComponentInParent<RectTransform>().SetSiblingIndex(2);
            this.bonusGet.transform.DOScale(new Vector3(1f, 1f, 1f), 0.3f).SetDelay(0.6f).SetEase(Ease.Linear).OnComplete(DestroyGameObject);
        }

        private void DestroyGameObject()
        {
          
            // Runs when the stamp tween completes and moves the stamp to sibling index 4; the
            // object stays alive.
            this.bonusGet.GetComponentInParent<RectTransform>().SetSiblingIndex(4);
           
        }

        // Update is called once per frame
        void Update()
        {

        }
        /// <summary>
        /// 确认按钮按下
        /// </summary>
        private void ConfirmClick()
        {

            // Re-enables taps on every calendar cell before removing the popup this cell opened.
            loginBonusDlg.isCanClick = true;

            Destroy(loginBonusDetailPopup);
        }
    }
}
