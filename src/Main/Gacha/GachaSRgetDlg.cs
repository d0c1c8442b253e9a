/*
 * Bonus dialog that GachaGet opens after a draw carrying a bonus scenario. SetData writes the
 * bonus title, adding a second line with the character's name when the material is tied to one.
 * The use button plays the bonus scenario and restarts the background music when it ends; both
 * buttons close the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Common.Data;
using Game.Common.Api.Model;
using Game.Scenario;
using Game.Common.Delegate;

namespace Game.Main.Gacha
{
    public class GachaSRgetDlg : MonoBehaviour
    {
        public Text itemGetText;
        public Button useBtn;
        public Button closeBtn;

        private BELGachaCollectionMeterial gachaCollectionMeterial;

        // Use this for initialization
        void Start()
        {
            useBtn.onClick.AddListener(UseBtnClickHandler);
            closeBtn.onClick.AddListener(CloseBtnClickHandler);
        }

        /// <summary>
        /// Keeps the record for UseBtnClickHandler. A non-zero only_m_character_id selects the
        /// MasterData character whose name fills the second line.
        /// </summary>
        public void SetData(BELGachaCollectionMeterial gachaCollectionMeterial)
        {
            this.gachaCollectionMeterial = gachaCollectionMeterial;

            if (gachaCollectionMeterial.jacketMaterial.only_m_character_id != 0)
            {
                Game.Common.MasterEntities.MCharacter mchracter = Game.Common.GlobalData.MasterData.GetMcharacter(gachaCollectionMeterial.jacketMaterial.only_m_character_id);
                itemGetText.text = string.Format(global::Game.Common.Language.LanguageJP.GACHA_GACHAGET_BONUS_TITLE + "\n(専用：{0})", mchracter.name);
            }
            else
            {
                itemGetText.text = global::Game.Common.Language.LanguageJP.GACHA_GACHAGET_BONUS_TITLE;
            }
        }

        private void UseBtnClickHandler()
        {
            global::Game.Common.Sound.SoundControll.getInstance().CreateSound("tap", "sound");
            // The scenario only plays when a bonus file name is present; PlayGachaBg is its finish
            // callback, and the dialog closes at once either way.
            if (!string.IsNullOrEmpty(gachaCollectionMeterial.bonus_utage_file_name))
            {
                ScenarioController.GetInstance().PlaySingle(
                    gachaCollectionMeterial.bonus_scenario_type,
                    gachaCollectionMeterial.bonus_utage_file_path,
                    gachaCollectionMeterial.bonus_utage_file_name,
                    ScenarioEntrance.None,
                    PlayGachaBg,
                    true
                );
            }
            GameObject.Destroy(this.gameObject);
        }

        /// <summary>
        /// Restarts the live background music after the bonus scenario ends.
        /// </summary>
        private void PlayGachaBg()
        {
            global::Game.Common.Sound.SoundControll.getInstance().CreateSound("live", Game.Common.Assetbundle.AssetBundleName.bgm.ToString());
        }

        private void CloseBtnClickHandler()
        {
            global::Game.Common.Sound.SoundControll.getInstance().CreateSound("tap", "sound");
            GameObject.Destroy(this.gameObject);
        }

        // Update is called once per frame
        void Update()
        {

        }

        void OnDestroy()
        {
            // Detaches the listeners added in Start.
            useBtn.onClick.RemoveListener(UseBtnClickHandler);
            closeBtn.onClick.RemoveListener(CloseBtnClickHandler);

        }
    }
}
