/*
 * Runs a shop dialog that lets the player try a jacket material on the current two-character group
 * before buying it. Awake finds the active group, decides which list entry is drawn on the left,
 * and clears equipment the player no longer owns. Start wires the buttons and the name labels.
 * SetData must then be called with the item: it sets up the wearer toggles, the price text and the
 * point deltas, and fills nine image-name fields that ShowJacketPhoto draws as one picture.
 * SwitchButtonHandler rewrites those names when the wearer choice changes, and the buy button
 * checks package capacity before handing the purchase to BELShopBuyItemLogic, whose callback
 * closes the dialog on success.
 */
using System.Collections.Generic;
using Game.Api.Model.PlayerSignIn;
using Game.Common;
using Game.Common.Api;
using Game.Common.Api.BusinessEntities;
using Game.Common.Api.Model;
using Game.Common.Data;
using Game.Common.Factory;
using Game.Common.Language;
using Game.Common.MasterEntities;
using Game.Common.MyJacketImage;
using Game.Common.Scene;
using Game.Main.Jacket;
using Game.Main.Present;
using Game.Util;
using UnityEngine;
using UnityEngine.UI;
using GlobalData = Game.Common.GlobalData;

namespace Game.Main.Shop
{
    /// <summary>
    /// Each close path calls Destroy(gameObject), which removes the whole dialog object together
    /// with any BELShopBuyItemLogic that BuyBtnClicked added to it.
    /// </summary>
    public class TryOnDlg : MonoBehaviour
    {
        /// <summary>
        /// The buy button is disabled by SetData when canBuy is false; BuyBtnClicked is attached in
        /// Start and detached in OnDestroy.
        /// </summary>
        public UnityEngine.UI.Button buyBtn;
        /// <summary>
        /// Overlay that SetData activates only when the item cannot be bought; it is never hidden
        /// again by this class.
        /// </summary>
        public GameObject notActive;
        public UnityEngine.UI.Button closeBtn;

        /// <summary>
        /// Each of these three objects carries a Toggle that SetData reads through
        /// GetComponent&lt;Toggle&gt;. SetData sets isOn to preselect the wearer and sets
        /// interactable to false to lock out choices the item does not allow.
        /// </summary>
        public GameObject personABtn;
        public GameObject personBBtn;
        public GameObject bothPersonBtn;

        /// <summary>
        /// Filled in Start from characterLeft and characterRight, so they follow the left/right
        /// order chosen in Awake rather than the list order.
        /// </summary>
        public Text personANameText;
        public Text personBNameText;

        /// <summary>
        /// Moved by SetData to y 4 when both characters can wear the item and to y -12 when only
        /// one can, which leaves room for twoPersonWear or iconOnly.
        /// </summary>
        public Text ptText;
        public Text twoPersonWear;
        /// <summary>
        /// ptAll shows the group jacket point total after the try-on, and ptAdd shows the signed
        /// change. A change of zero leaves ptAdd empty.
        /// </summary>
        public Text ptAll;
        public Text ptAdd;
        /// <summary>
        /// personA and the label fields after it belong to the character drawn on the left. The
        /// PTAdd labels are activated only for MAKE, FACE and BODY items, because only those change
        /// one character's own points.
        /// </summary>
        public Image personA;
        public Text personAPTAll;
        public Text personAPTAdd;

        /// <summary>
        /// personB and its labels mirror the left side for the character at rightPersonIndex.
        /// </summary>
        public Image personB;
        public Text personBPTAll;
        public Text personBPTAdd;

        /// <summary>
        /// iconOnly is visible only for items limited to one character, and its sprite comes from
        /// that character's image_resource_name with a "_name_only" suffix. iconDetail shows the
        /// rarity badge.
        /// </summary>
        public Image iconOnly;
        public Image iconDetail;
        public Text title;
        public Text effect;
        public Text ptNum;
        public Text confirmText;
        /// <summary>
        /// Parent transform for the composite jacket picture created by ShowJacketPhoto.
        /// </summary>
        public Transform jacketContainer;

        /// <summary>
        /// Created by the first ShowJacketPhoto call that has names to draw. Later calls redraw
        /// into this same object instead of creating a second picture.
        /// </summary>
        private GameObject jacketImageGameObject = null;
        /// <summary>
        /// Set by SetData. SwitchButtonHandler and BuyBtnClicked read it without a null check, so
        /// both depend on SetData having run first.
        /// </summary>
        private BELJacketBuyInfo jacketBuyInfo;
        /// <summary>
        /// Multiplies the unit price in the confirm text and is passed on as the purchase quantity.
        /// </summary>
        private int buyCount;

        /// <summary>
        /// The group whose id matches the player's current_player_character_group_id.
        /// RectifyCharacterGroupJacket may change its equipment ids in place before any other code
        /// reads them.
        /// </summary>
        private PlayerCharacterGroup currentPlayerCharacterGroup;
        /// <summary>
        /// Master data records for the two characters. Their names fill the labels, their ids are
        /// compared with only_m_character_id, and their own slot ids act as defaults in
        /// SwitchButtonHandler.
        /// </summary>
        private MCharacter characterLeft;
        private MCharacter characterRight;

        /// <summary>
        /// Indices into player_character_list for the characters drawn on the left and right; they
        /// are always 0 and 1 in one order or the other.
        /// </summary>
        private int leftPersonIndex;
        private int rightPersonIndex;

        /// <summary>
        /// Image names for every layer of the preview. They stay null until SetData fills them, and
        /// ShowJacketPhoto does nothing while all of them are null. Group slots with no item get an
        /// empty string rather than null.
        /// </summary>
        private string rightBodyName= null;
        private string rightFaceName= null;
        private string rightMakingName = null;
        private string leftBodyName = null;
        private string leftFaceName = null;
        private string leftMakingName = null;
        private string backgroundName = null;
        private string effectName = null;
        private string logoName = null;

        /// <summary>
        /// Needs the current group to exist in the dictionary and to have at least two characters,
        /// since indices 0 and 1 are read without checks.
        /// </summary>
        private void Awake()
        {
            // Every entry is checked, so if more than one group had the matching id, the last one
            // visited would be kept.
            foreach (KeyValuePair<int, PlayerCharacterGroup> pair in PlayerDataGetter.GetPlayerCharacterGroupDictionary())
            {
                if (pair.Value.id == PlayerDataGetter.GetPlayer().current_player_character_group_id)
                {
                    currentPlayerCharacterGroup = pair.Value;
                }
            }

            // The group records which character stands on the left. If list entry 0 is that
            // character, the list order is kept; otherwise it is swapped. Example:
            // left_m_character_id 7 with list ids [3, 7] gives leftPersonIndex 1 and
            // rightPersonIndex 0.
            if (currentPlayerCharacterGroup.left_m_character_id == currentPlayerCharacterGroup.player_character_list[0].m_character_id)
            {
                leftPersonIndex = 0;
                rightPersonIndex = 1;
            }
            else
            {
                leftPersonIndex = 1;
                rightPersonIndex = 0;
            }

            characterLeft = GlobalData.MasterData.GetMcharacter(currentPlayerCharacterGroup.player_character_list[leftPersonIndex].m_character_id);
            characterRight = GlobalData.MasterData.GetMcharacter(currentPlayerCharacterGroup.player_character_list[rightPersonIndex].m_character_id);

            // Runs before SetData reads any equipment id, so the point totals and the preview are
            // built from the corrected ids.
            RectifyCharacterGroupJacket();
        }

        /// <summary>
        /// Runs after Awake, so characterLeft and characterRight are already set when the name
        /// labels are filled.
        /// </summary>
        void Start()
        {
            closeBtn.onClick.AddListener(CloseBtnClicked);
            buyBtn.onClick.AddListener(BuyBtnClicked);

            personANameText.text = characterLeft.name;
            personBNameText.text = characterRight.name;
        }

        /// <summary>
        /// Builds the whole dialog state for one item. It depends on Awake having run, and each
        /// call overwrites the image names and labels; the toggles and PTAdd labels keep whatever
        /// state earlier calls set.
        /// </summary>
        public void SetData(BELJacketBuyInfo jacketInfo, int count, bool canBuy)
        {
            jacketBuyInfo = jacketInfo;
            buyCount = count;

            // Setting enabled to false on the Button component stops clicks without changing
            // interactable. The notActive overlay gives the visual cue.
            if (!canBuy)
            {
                buyBtn.GetComponent<Button>().enabled = false;
                notActive.SetActive(true);
            }

            // An only_m_character_id of 0 means both characters may wear the item. Person A is
            // preselected and the two-person caption is shown.
            if (jacketBuyInfo.jacketMaterial.only_m_character_id == 0)
            {
                ptText.transform.localPosition = new Vector3(-87, 4, 0);
                twoPersonWear.gameObject.SetActive(true);
                iconOnly.gameObject.SetActive(false);
                personABtn.GetComponent<Toggle>().isOn = true;
                // For material type values 1, 2 and 6 the item is forced onto both characters: the
                // both toggle is turned on and the single-person toggles are locked.
                if (jacketBuyInfo.jacketMaterial.type == 1 || jacketBuyInfo.jacketMaterial.type == 2 || jacketBuyInfo.jacketMaterial.type == 6)
                {
                    bothPersonBtn.GetComponent<Toggle>().isOn = true;
                    personABtn.GetComponent<Toggle>().interactable = false;
                    personBBtn.GetComponent<Toggle>().interactable = false;
                }
            }
            else
            {
                // Exclusive item: the wearer is fixed, so only that character's toggle stays
                // usable and the both toggle is always locked.
                ptText.transform.localPosition = new Vector3(-87, -12, 0);
                twoPersonWear.gameObject.SetActive(false);
                string characterImageId = GlobalData.MasterData.GetMcharacter(jacketInfo.jacketMaterial.only_m_character_id).image_resource_name;
                iconOnly.sprite = PrefabImage.Get("Game/Main/Shop/Prefab/Image/" + characterImageId + "_name_only");
                iconOnly.gameObject.SetActive(true);

                // An only_m_character_id that matches neither character selects no toggle here but
                // still locks the both toggle.
                if (jacketBuyInfo.jacketMaterial.only_m_character_id == characterLeft.id)
                {
                    personABtn.GetComponent<Toggle>().isOn = true;
                    personBBtn.GetComponent<Toggle>().interactable = false;
                }
                else if (jacketBuyInfo.jacketMaterial.only_m_character_id == characterRight.id)
                {
                    personBBtn.GetComponent<Toggle>().isOn = true;
                    personABtn.GetComponent<Toggle>().interactable = false;
                }
                bothPersonBtn.GetComponent<Toggle>().interactable = false;
            }
            // Portraits come from the live-result images keyed by each character id, in the
            // left/right order set in Awake.
            personA.sprite = PrefabImage.Get("Game/Main/Live/Prefab/Image/" + "liveResult_" + characterLeft.id);
            personB.sprite = PrefabImage.Get("Game/Main/Live/Prefab/Image/" + "liveResult_" + characterRight.id);
            string detailIcon = string.Empty;
            // Rarity ids 1, 2 and 3 map to the N, R and SR detail badges. Any other id leaves
            // detailIcon empty.
            if (jacketBuyInfo.jacketMaterial.m_jacket_material_rarity_id == 1)
            {
                detailIcon = "icon_Detail_N";
            }
            else if (jacketBuyInfo.jacketMaterial.m_jacket_material_rarity_id == 2)
            {
                detailIcon = "icon_Detail_R";
            }
            else if (jacketBuyInfo.jacketMaterial.m_jacket_material_rarity_id == 3)
            {
                detailIcon = "icon_Detail_SR";
            }
            iconDetail.sprite = PrefabImage.Get("Game/Main/Jacket/Prefab/Image/" + detailIcon);
            title.text = jacketBuyInfo.itemShop.name;
            // NumberThreeSprite formats every number shown in this dialog. Negative differences
            // are formatted too and then placed into the SHOP_TRYON_MIMUS_POINT template.
            ptNum.text = NumberFormat.NumberThreeSprite(jacketBuyInfo.jacketMaterial.jacket_point);
            // Items priced in "coin" get the coin suffix and every other spend_code gets the money
            // suffix. Example: price 300 with buyCount 2 formats 600 and appends the currency
            // word.
            if (jacketBuyInfo.itemShop.spend_code == "coin")
            {
                confirmText.text = string.Format(LanguageJP.SHOP_TRYON_BUYCONFIRM_MESSAGE, NumberFormat.NumberThreeSprite(jacketBuyInfo.itemShop.price * buyCount) + LanguageJP.SHOP_MONEY_COIN);
            }
            else
            {
                confirmText.text = string.Format(LanguageJP.SHOP_TRYON_BUYCONFIRM_MESSAGE, NumberFormat.NumberThreeSprite(jacketBuyInfo.itemShop.price * buyCount) + LanguageJP.SHOP_MONEY_MONEY);
            }

            // Points before the try-on. Each branch below adds the new item's points and subtracts
            // those of whatever it replaces.
            int groupJacketPoint = currentPlayerCharacterGroup.jacket_point;
            int lefeCharacterJacketPoint = 0;
            int rightCharacterJacketPoint = 0;

            lefeCharacterJacketPoint = currentPlayerCharacterGroup.player_character_list[leftPersonIndex].character_jacket_point;
            rightCharacterJacketPoint = currentPlayerCharacterGroup.player_character_list[rightPersonIndex].character_jacket_point;

            // The current equipment is turned into image names first. The switch below then
            // overwrites only the slot the item fills, so the preview shows the new item over the
            // character's existing outfit.
            PlayerCharacter leftPerson = currentPlayerCharacterGroup.player_character_list[leftPersonIndex];
            PlayerCharacter rightPerson = currentPlayerCharacterGroup.player_character_list[rightPersonIndex];
            leftBodyName = JacketCharacterData.GetImageName(leftPerson.m_character_id, GlobalData.MasterData.GetMJacketMaterialImage(leftPerson.body_m_jacket_material_id));
            leftFaceName = JacketCharacterData.GetImageName(leftPerson.m_character_id, GlobalData.MasterData.GetMJacketMaterialImage(leftPerson.face_m_jacket_material_id));
            leftMakingName = JacketCharacterData.GetImageName(leftPerson.m_character_id, GlobalData.MasterData.GetMJacketMaterialImage(leftPerson.making_m_jacket_material_id));
            rightBodyName = JacketCharacterData.GetImageName(rightPerson.m_character_id, GlobalData.MasterData.GetMJacketMaterialImage(rightPerson.body_m_jacket_material_id));
            rightFaceName = JacketCharacterData.GetImageName(rightPerson.m_character_id, GlobalData.MasterData.GetMJacketMaterialImage(rightPerson.face_m_jacket_material_id));
            rightMakingName = JacketCharacterData.GetImageName(rightPerson.m_character_id, GlobalData.MasterData.GetMJacketMaterialImage(rightPerson.making_m_jacket_material_id));

            // Group-level slots use id 0 for nothing equipped. Otherwise the first image entry of
            // the material supplies the resource name.
            if (currentPlayerCharacterGroup.background_m_jacket_material_id == 0)
            {
                backgroundName = string.Empty;
            }
            else
            {
                backgroundName = GlobalData.MasterData.GetMJacketMaterialImage(currentPlayerCharacterGroup.background_m_jacket_material_id)[0].image_resource_name;
            }

            if (currentPlayerCharacterGroup.effect_m_jacket_material_id == 0)
            {
                effectName = string.Empty;
            }
            else
            {
                effectName = GlobalData.MasterData.GetMJacketMaterialImage(currentPlayerCharacterGroup.effect_m_jacket_material_id)[0].image_resource_name;
            }

            if (currentPlayerCharacterGroup.logo_m_jacket_material_id == 0)
            {
                logoName = string.Empty;
            }
            else
            {
                logoName = GlobalData.MasterData.GetMJacketMaterialImage(currentPlayerCharacterGroup.logo_m_jacket_material_id)[0].image_resource_name;
            }

            // The item's own jacket_point, read again from master data by id. Every branch
            // compares it with the points of the item currently in the same slot.
            int changePoint = GlobalData.MasterData.GetMJacketMaterial(jacketBuyInfo.jacketMaterial.id).jacket_point;

            // Group-wide types (LOGO, EFFECT, BACKGROUND) change only the group total.
            // Per-character types (MAKE, FACE, BODY) change one or both characters and the group.
            // Any other type leaves the point labels as they are.
            switch (jacketBuyInfo.jacketMaterial.type)
            {
                case (int)MJacketMaterial.JacketMaterialType.LOGO:
                    // The preview swaps in the item's logo image, and the points of the logo it
                    // replaces count as 0 when none is equipped.
                    logoName = GlobalData.MasterData.GetMJacketMaterialImage(jacketBuyInfo.jacketMaterial.id)[0].image_resource_name;
                    int logoPoint = currentPlayerCharacterGroup.logo_m_jacket_material_id == 0 ? 0 : GlobalData.MasterData.GetMJacketMaterial(currentPlayerCharacterGroup.logo_m_jacket_material_id).jacket_point;
                    // Example: item 50 over a logo worth 30 shows "+20" and a total 20 higher.
                    // Item 30 over a logo worth 50 puts -20 into the minus template. Equal points
                    // leave ptAdd empty.
                    if (changePoint > logoPoint)
                    {
                        ptAdd.text = "+" + NumberFormat.NumberThreeSprite(changePoint - logoPoint);
                    }
                    else if (changePoint < logoPoint)
                    {
                        ptAdd.text = string.Format(LanguageJP.SHOP_TRYON_MIMUS_POINT, NumberFormat.NumberThreeSprite(changePoint - logoPoint));
                    }
                    else
                    {
                        ptAdd.text = string.Empty;
                    }
                    ptAll.text = NumberFormat.NumberThreeSprite(groupJacketPoint + changePoint - logoPoint);

                    // A logo does not belong to either character, so each character total shows
                    // its unchanged points and the PTAdd labels stay inactive.
                    personAPTAll.text = NumberFormat.NumberThreeSprite(lefeCharacterJacketPoint);
                    personBPTAll.text = NumberFormat.NumberThreeSprite(rightCharacterJacketPoint);
                    break;
                case (int)MJacketMaterial.JacketMaterialType.EFFECT:
                    // Same calculation as the logo case, applied to the effect slot. A group with
                    // no effect counts as 0 points.
                    effectName = GlobalData.MasterData.GetMJacketMaterialImage(jacketBuyInfo.jacketMaterial.id)[0].image_resource_name;
                    int effectPoint = currentPlayerCharacterGroup.effect_m_jacket_material_id == 0 ? 0 : GlobalData.MasterData.GetMJacketMaterial(currentPlayerCharacterGroup.effect_m_jacket_material_id).jacket_point;
                    if (changePoint > effectPoint)
                    {
                        ptAdd.text = "+" + NumberFormat.NumberThreeSprite(changePoint - effectPoint);
                    }
                    else if (changePoint < effectPoint)
                    {
                        ptAdd.text = string.Format(LanguageJP.SHOP_TRYON_MIMUS_POINT, NumberFormat.NumberThreeSprite(changePoint - effectPoint));
                    }
                    else
                    {
                        ptAdd.text = string.Empty;
                    }
                    ptAll.text = NumberFormat.NumberThreeSprite(groupJacketPoint + changePoint - effectPoint);

                    // Effects are group-wide too, so each character's total is shown unchanged.
                    personAPTAll.text = NumberFormat.NumberThreeSprite(lefeCharacterJacketPoint);
                    personBPTAll.text = NumberFormat.NumberThreeSprite(rightCharacterJacketPoint);
                    break;
                case (int)MJacketMaterial.JacketMaterialType.MAKE:
                    int makingLeftPoint;
                    int makingRightPoint = 0;
                    // The points of each character's current makeup item are read straight from
                    // the slot id in master data.
                    makingLeftPoint = GlobalData.MasterData.GetMJacketMaterial(leftPerson.making_m_jacket_material_id).jacket_point;
                    makingRightPoint = GlobalData.MasterData.GetMJacketMaterial(rightPerson.making_m_jacket_material_id).jacket_point;
                    
                    // Shared item: the preview assumes both characters wear it, so each gets its
                    // own delta and the group delta is the sum of both.
                    if (jacketBuyInfo.jacketMaterial.only_m_character_id == 0)
                    {
                        // Only the left image name is replaced here, even though both characters'
                        // points are counted. SwitchButtonHandler applies the item to the other
                        // side when the wearer toggle changes.
                        leftMakingName = JacketCharacterData.GetImageName(leftPerson.m_character_id, GlobalData.MasterData.GetMJacketMaterialImage(jacketBuyInfo.jacketMaterial.id));
                        personAPTAdd.gameObject.SetActive(true);
                        if (changePoint > makingLeftPoint)
                        {
                            personAPTAdd.text = "+" + NumberFormat.NumberThreeSprite(changePoint - makingLeftPoint);
                        }
                        else if (changePoint < makingLeftPoint)
                        {
                            personAPTAdd.text = string.Format(LanguageJP.SHOP_TRYON_MIMUS_POINT, NumberFormat.NumberThreeSprite(changePoint - makingLeftPoint));
                        }
                        else
                        {
                            personAPTAdd.text = string.Empty;
                        }
                        personAPTAll.text = NumberFormat.NumberThreeSprite(lefeCharacterJacketPoint + changePoint - makingLeftPoint);

                        personBPTAdd.gameObject.SetActive(true);
                        if (changePoint > makingRightPoint)
                        {
                            personBPTAdd.text = "+" + NumberFormat.NumberThreeSprite(changePoint - makingRightPoint);
                        }
                        else if (changePoint < makingRightPoint)
                        {
                            personBPTAdd.text = string.Format(LanguageJP.SHOP_TRYON_MIMUS_POINT, NumberFormat.NumberThreeSprite(changePoint - makingRightPoint));
                        }
                        else
                        {
                            personBPTAdd.text = string.Empty;
                        }
                        personBPTAll.text = NumberFormat.NumberThreeSprite(rightCharacterJacketPoint + changePoint - makingRightPoint);

                        // The group delta counts the item twice, once per wearer. Example: item 40
                        // with current makeup 10 and 30 gives +30 for person A, +10 for person B
                        // and +40 for the group.
                        if (changePoint * 2 - makingLeftPoint - makingRightPoint > 0 )
                        {
                            ptAdd.text = "+" + NumberFormat.NumberThreeSprite(changePoint * 2 - makingLeftPoint - makingRightPoint);
                        }
                        else if (changePoint * 2 - makingLeftPoint - makingRightPoint < 0)
                        {
                            ptAdd.text = string.Format(LanguageJP.SHOP_TRYON_MIMUS_POINT, NumberFormat.NumberThreeSprite(changePoint*2 - makingLeftPoint - makingRightPoint));
                        }
                        else
                        {
                            ptAdd.text = string.Empty;
                        }
                        ptAll.text = NumberFormat.NumberThreeSprite(groupJacketPoint + changePoint * 2 - makingLeftPoint - makingRightPoint);
                    }
                    else if (jacketBuyInfo.jacketMaterial.only_m_character_id == characterLeft.id)
                    {
                        leftMakingName = JacketCharacterData.GetImageName(leftPerson.m_character_id, GlobalData.MasterData.GetMJacketMaterialImage(jacketBuyInfo.jacketMaterial.id));
                        personAPTAdd.gameObject.SetActive(true);
                        if (changePoint > makingLeftPoint)
                        {
                            personAPTAdd.text = "+" + NumberFormat.NumberThreeSprite(changePoint - makingLeftPoint);
                        }
                        else if (changePoint < makingLeftPoint)
                        {
                            personAPTAdd.text = string.Format(LanguageJP.SHOP_TRYON_MIMUS_POINT, NumberFormat.NumberThreeSprite(changePoint - makingLeftPoint));
                        }
                        else
                        {
                            personAPTAdd.text = string.Empty;
                        }
                        personAPTAll.text = NumberFormat.NumberThreeSprite(lefeCharacterJacketPoint + changePoint - makingLeftPoint);

                        if (changePoint > makingLeftPoint)
                        {
                            ptAdd.text = "+" + NumberFormat.NumberThreeSprite(changePoint - makingLeftPoint);
                        }
                        else if (changePoint < makingLeftPoint)
                        {
                            ptAdd.text = string.Format(LanguageJP.SHOP_TRYON_MIMUS_POINT, NumberFormat.NumberThreeSprite(changePoint - makingLeftPoint));
                        }
                        else
                        {
                            ptAdd.text = string.Empty;
                        }
                        ptAll.text = NumberFormat.NumberThreeSprite(groupJacketPoint + changePoint  - makingLeftPoint);
                    }
                    else
                    {
                        rightMakingName = JacketCharacterData.GetImageName(rightPerson.m_character_id, GlobalData.MasterData.GetMJacketMaterialImage(jacketBuyInfo.jacketMaterial.id));
                        personBPTAdd.gameObject.SetActive(true);
                        if (changePoint > makingRightPoint)
                        {
                            personBPTAdd.text = "+" + NumberFormat.NumberThreeSprite(changePoint - makingRightPoint);
                        }
                        else if (changePoint < makingRightPoint)
                        {
                            personBPTAdd.text = string.Format(LanguageJP.SHOP_TRYON_MIMUS_POINT, NumberFormat.NumberThreeSprite(changePoint - makingRightPoint));
                        }
                        else
                        {
                            personBPTAdd.text = string.Empty;
                        }
                        personBPTAll.text = NumberFormat.NumberThreeSprite(rightCharacterJacketPoint + changePoint - makingRightPoint);

                        // With a single wearer the group delta is the same as that character's
                        // delta. Example: item 20 over right makeup 35 shows -15 on both labels.
                        if (changePoint > makingRightPoint)
                        {
                            ptAdd.text = "+" + NumberFormat.NumberThreeSprite(changePoint - makingRightPoint);
                        }
                        else if (changePoint < makingRightPoint)
                        {
                            ptAdd.text = string.Format(LanguageJP.SHOP_TRYON_MIMUS_POINT, NumberFormat.NumberThreeSprite(changePoint - makingRightPoint));
                        }
                        else
                        {
                            ptAdd.text = string.Empty;
                        }
                        ptAll.text = NumberFormat.NumberThreeSprite(groupJacketPoint + changePoint - makingRightPoint);
                    }
                    break;
                // Same structure as MAKE, applied to the face slot and the face image names.
                case (int)MJacketMaterial.JacketMaterialType.FACE:
                    int faceLeftPoint;
                    int faceRightPoint = 0;
                    // Current face item points for each character, looked up by slot id as in the
                    // makeup case.
                    faceLeftPoint = GlobalData.MasterData.GetMJacketMaterial(leftPerson.face_m_jacket_material_id).jacket_point;
                    faceRightPoint = GlobalData.MasterData.GetMJacketMaterial(rightPerson.face_m_jacket_material_id).jacket_point;

                    if (jacketBuyInfo.jacketMaterial.only_m_character_id == 0)
                    {
                        leftFaceName = JacketCharacterData.GetImageName(leftPerson.m_character_id, GlobalData.MasterData.GetMJacketMaterialImage(jacketBuyInfo.jacketMaterial.id));
                        personAPTAdd.gameObject.SetActive(true);
                        if (changePoint > faceLeftPoint)
                        {
                            personAPTAdd.text = "+" + NumberFormat.NumberThreeSprite(changePoint - faceLeftPoint);
                        }
                        else if (changePoint < faceLeftPoint)
                        {
                            personAPTAdd.text = string.Format(LanguageJP.SHOP_TRYON_MIMUS_POINT, NumberFormat.NumberThreeSprite(changePoint - faceLeftPoint));
                        }
                        else
                        {
                            personAPTAdd.text = string.Empty;
                        }
                        personAPTAll.text = NumberFormat.NumberThreeSprite(lefeCharacterJacketPoint + changePoint - faceLeftPoint);

                        personBPTAdd.gameObject.SetActive(true);
                        if (changePoint > faceRightPoint)
                        {
                            personBPTAdd.text = "+" + NumberFormat.NumberThreeSprite(changePoint - faceRightPoint);
                        }
                        else if (changePoint < faceRightPoint)
                        {
                            personBPTAdd.text = string.Format(LanguageJP.SHOP_TRYON_MIMUS_POINT, NumberFormat.NumberThreeSprite(changePoint - faceRightPoint));
                        }
                        else
                        {
                            personBPTAdd.text = string.Empty;
                        }
                        personBPTAll.text = NumberFormat.NumberThreeSprite(rightCharacterJacketPoint + changePoint - faceRightPoint);

                        // Both wear the item, so item points are counted twice. Example: item 25
                        // with current faces 25 and 15 gives an empty A delta, +10 for B and +10
                        // for the group.
                        if (changePoint * 2 - faceLeftPoint - faceRightPoint > 0)
                        {
                            ptAdd.text = "+" + NumberFormat.NumberThreeSprite(changePoint * 2 - faceLeftPoint - faceRightPoint);
                        }
                        else if (changePoint * 2 - faceLeftPoint - faceRightPoint < 0)
                        {
                            ptAdd.text = string.Format(LanguageJP.SHOP_TRYON_MIMUS_POINT, NumberFormat.NumberThreeSprite(changePoint*2 - faceLeftPoint - faceRightPoint));
                        }
                        else
                        {
                            ptAdd.text = string.Empty;

                        }
                        ptAll.text = NumberFormat.NumberThreeSprite(groupJacketPoint + changePoint * 2 - faceLeftPoint - faceRightPoint);
                    }
                    else if (jacketBuyInfo.jacketMaterial.only_m_character_id == characterLeft.id)
                    {
                        leftFaceName = JacketCharacterData.GetImageName(leftPerson.m_character_id, GlobalData.MasterData.GetMJacketMaterialImage(jacketBuyInfo.jacketMaterial.id));
                        personAPTAdd.gameObject.SetActive(true);
                        if (changePoint > faceLeftPoint)
                        {
                            personAPTAdd.text = "+" + NumberFormat.NumberThreeSprite(changePoint - faceLeftPoint);
                        }
                        else if (changePoint < faceLeftPoint)
                        {
                            personAPTAdd.text = string.Format(LanguageJP.SHOP_TRYON_MIMUS_POINT, NumberFormat.NumberThreeSprite(changePoint - faceLeftPoint));
                        }
                        else
                        {
                            personAPTAdd.text = string.Empty;
                        }
                        personAPTAll.text = NumberFormat.NumberThreeSprite(lefeCharacterJacketPoint + changePoint - faceLeftPoint);

                        if (changePoint > faceLeftPoint)
                        {
                            ptAdd.text = "+" + NumberFormat.NumberThreeSprite(changePoint - faceLeftPoint);
                        }
                        else if (changePoint < faceLeftPoint)
                        {
                            ptAdd.text = string.Format(LanguageJP.SHOP_TRYON_MIMUS_POINT, NumberFormat.NumberThreeSprite(changePoint - faceLeftPoint));
                        }
                        else
                        {
                            ptAdd.text = string.Empty;
                        }
                        ptAll.text = NumberFormat.NumberThreeSprite(groupJacketPoint + changePoint - faceLeftPoint);
                    }
                    else
                    {
                        rightFaceName = JacketCharacterData.GetImageName(rightPerson.m_character_id, GlobalData.MasterData.GetMJacketMaterialImage(jacketBuyInfo.jacketMaterial.id));
                        personBPTAdd.gameObject.SetActive(true);
                        if (changePoint > faceRightPoint)
                        {
                            personBPTAdd.text = "+" + NumberFormat.NumberThreeSprite(changePoint - faceRightPoint);
                        }
                        else if (changePoint < faceRightPoint)
                        {
                            personBPTAdd.text = string.Format(LanguageJP.SHOP_TRYON_MIMUS_POINT, NumberFormat.NumberThreeSprite(changePoint - faceRightPoint));
                        }
                        else
                        {
                            personBPTAdd.text = string.Empty;
                        }
                        personBPTAll.text = NumberFormat.NumberThreeSprite(rightCharacterJacketPoint + changePoint - faceRightPoint);

                        if (changePoint > faceRightPoint)
                        {
                            ptAdd.text = "+" + NumberFormat.NumberThreeSprite(changePoint - faceRightPoint);
                        }
                        else if (changePoint < faceRightPoint)
                        {
                            ptAdd.text = string.Format(LanguageJP.SHOP_TRYON_MIMUS_POINT, NumberFormat.NumberThreeSprite(changePoint - faceRightPoint));
                        }
                        else
                        {
                            ptAdd.text = string.Empty;
                        }
                        ptAll.text = NumberFormat.NumberThreeSprite(groupJacketPoint + changePoint - faceRightPoint);
                    }
                    break;
                // Same structure as MAKE and FACE, applied to the body slot and the body image
                // names.
                case (int)MJacketMaterial.JacketMaterialType.BODY:
                    int bodyLeftPoint;
                    int bodyRightPoint = 0;
                    // Current body item points for each character, looked up from their body slot
                    // ids.
                    bodyLeftPoint = GlobalData.MasterData.GetMJacketMaterial(leftPerson.body_m_jacket_material_id).jacket_point;
                    bodyRightPoint = GlobalData.MasterData.GetMJacketMaterial(rightPerson.body_m_jacket_material_id).jacket_point;

                    if (jacketBuyInfo.jacketMaterial.only_m_character_id == 0)
                    {
                        leftBodyName = JacketCharacterData.GetImageName(leftPerson.m_character_id, GlobalData.MasterData.GetMJacketMaterialImage(jacketBuyInfo.jacketMaterial.id));
                        personAPTAdd.gameObject.SetActive(true);
                        if (changePoint > bodyLeftPoint)
                        {
                            personAPTAdd.text = "+" + NumberFormat.NumberThreeSprite(changePoint - bodyLeftPoint);
                        }
                        else if (changePoint < bodyLeftPoint)
                        {
                            personAPTAdd.text = string.Format(LanguageJP.SHOP_TRYON_MIMUS_POINT, NumberFormat.NumberThreeSprite(changePoint - bodyLeftPoint));
                        }
                        else
                        {
                            personAPTAdd.text = string.Empty;
                        }
                        personAPTAll.text = NumberFormat.NumberThreeSprite(lefeCharacterJacketPoint + changePoint - bodyLeftPoint);

                        personBPTAdd.gameObject.SetActive(true);
                        if (changePoint > bodyRightPoint)
                        {
                            personBPTAdd.text = "+" + NumberFormat.NumberThreeSprite(changePoint - bodyRightPoint);
                        }
                        else if (changePoint < bodyRightPoint)
                        {
                            personBPTAdd.text = string.Format(LanguageJP.SHOP_TRYON_MIMUS_POINT, NumberFormat.NumberThreeSprite(changePoint - bodyRightPoint));
                        }
                        else
                        {
                            personBPTAdd.text = string.Empty;
                        }
                        personBPTAll.text = NumberFormat.NumberThreeSprite(rightCharacterJacketPoint + changePoint - bodyRightPoint);

                        // Group delta for a shared body item is twice the item points minus both
                        // current body items' points.
                        if (changePoint * 2 - bodyLeftPoint - bodyRightPoint > 0)
                        {
                            ptAdd.text = "+" + NumberFormat.NumberThreeSprite(changePoint * 2 - bodyLeftPoint - bodyRightPoint);
                        }
                        else if (changePoint * 2 - bodyLeftPoint - bodyRightPoint < 0)
                        {
                            ptAdd.text = string.Format(LanguageJP.SHOP_TRYON_MIMUS_POINT, NumberFormat.NumberThreeSprite(changePoint * 2 - bodyLeftPoint - bodyRightPoint));
                        }
                        else
                        {
                            ptAdd.text = string.Empty;

                        }
                        ptAll.text = NumberFormat.NumberThreeSprite(groupJacketPoint + changePoint * 2 - bodyLeftPoint - bodyRightPoint);
                    }
                    else if (jacketBuyInfo.jacketMaterial.only_m_character_id == characterLeft.id)
                    {
                        leftBodyName = JacketCharacterData.GetImageName(leftPerson.m_character_id, GlobalData.MasterData.GetMJacketMaterialImage(jacketBuyInfo.jacketMaterial.id));
                        personAPTAdd.gameObject.SetActive(true);
                        if (changePoint > bodyLeftPoint)
                        {
                            personAPTAdd.text = "+" + NumberFormat.NumberThreeSprite(changePoint - bodyLeftPoint);
                        }
                        else if (changePoint < bodyLeftPoint)
                        {
                            personAPTAdd.text = string.Format(LanguageJP.SHOP_TRYON_MIMUS_POINT, NumberFormat.NumberThreeSprite(changePoint - bodyLeftPoint));
                        }
                        else
                        {
                            personAPTAdd.text = string.Empty;
                        }
                        personAPTAll.text = NumberFormat.NumberThreeSprite(lefeCharacterJacketPoint + changePoint - bodyLeftPoint);

                        if (changePoint > bodyLeftPoint)
                        {
                            ptAdd.text = "+" + NumberFormat.NumberThreeSprite(changePoint - bodyLeftPoint);
                        }
                        else if (changePoint < bodyLeftPoint)
                        {
                            ptAdd.text = string.Format(LanguageJP.SHOP_TRYON_MIMUS_POINT, NumberFormat.NumberThreeSprite(changePoint - bodyLeftPoint));
                        }
                        else
                        {
                            ptAdd.text = string.Empty;
                        }
                        ptAll.text = NumberFormat.NumberThreeSprite(groupJacketPoint + changePoint - bodyLeftPoint);
                    }
                    else
                    {
                        rightBodyName = JacketCharacterData.GetImageName(rightPerson.m_character_id, GlobalData.MasterData.GetMJacketMaterialImage(jacketBuyInfo.jacketMaterial.id));
                        personBPTAdd.gameObject.SetActive(true);
                        if (changePoint > bodyRightPoint)
                        {
                            personBPTAdd.text = "+" + NumberFormat.NumberThreeSprite(changePoint - bodyRightPoint);
                        }
                        else if (changePoint < bodyRightPoint)
                        {
                            personBPTAdd.text = string.Format(LanguageJP.SHOP_TRYON_MIMUS_POINT, NumberFormat.NumberThreeSprite(changePoint - bodyRightPoint));
                        }
                        else
                        {
                            personBPTAdd.text = string.Empty;
                        }
                        personBPTAll.text = NumberFormat.NumberThreeSprite(rightCharacterJacketPoint + changePoint - bodyRightPoint);

                        if (changePoint > bodyRightPoint)
                        {
                            ptAdd.text = "+" + NumberFormat.NumberThreeSprite(changePoint - bodyRightPoint);
                        }
                        else if (changePoint < bodyRightPoint)
                        {
                            ptAdd.text = string.Format(LanguageJP.SHOP_TRYON_MIMUS_POINT, NumberFormat.NumberThreeSprite(changePoint - bodyRightPoint));
                        }
                        else
                        {
                            ptAdd.text = string.Empty;
                        }
                        ptAll.text = NumberFormat.NumberThreeSprite(groupJacketPoint + changePoint - bodyRightPoint);
                    }
                    break;
                case (int)MJacketMaterial.JacketMaterialType.BACKGROUND:
                    // Background behaves like logo and effect: group total only, with 0 points for
                    // an empty slot.
                    backgroundName = GlobalData.MasterData.GetMJacketMaterialImage(jacketBuyInfo.jacketMaterial.id)[0].image_resource_name;
                    int backgroundPoint = currentPlayerCharacterGroup.background_m_jacket_material_id == 0 ? 0 : GlobalData.MasterData.GetMJacketMaterial(currentPlayerCharacterGroup.background_m_jacket_material_id).jacket_point;
                    if (changePoint > backgroundPoint)
                    {
                        ptAdd.text = "+" + NumberFormat.NumberThreeSprite(changePoint - backgroundPoint);
                    }
                    else if (changePoint < backgroundPoint)
                    {
                        ptAdd.text = string.Format(LanguageJP.SHOP_TRYON_MIMUS_POINT, NumberFormat.NumberThreeSprite(changePoint - backgroundPoint));
                    }
                    else
                    {
                        ptAdd.text = string.Empty;
                    }
                    ptAll.text = NumberFormat.NumberThreeSprite(groupJacketPoint + changePoint - backgroundPoint);

                    personAPTAll.text = NumberFormat.NumberThreeSprite(lefeCharacterJacketPoint);
                    personBPTAll.text = NumberFormat.NumberThreeSprite(rightCharacterJacketPoint);
                    break;
                default:
                    break;
            }

            // Draws the preview from the image names this method just filled.
            ShowJacketPhoto();
        }

        /// <summary>
        /// Builds the composite picture from the nine image-name fields. Before SetData all of them
        /// are null and the call does nothing. Afterwards the picture is created once and then
        /// redrawn into the same object.
        /// </summary>
        private void ShowJacketPhoto()
        {
            // A single non-null name is enough to draw. Empty strings count as set, so slots
            // without an item do not block drawing.
            if (leftBodyName != null || leftFaceName != null || leftMakingName != null || rightBodyName != null || rightFaceName != null || rightMakingName != null || backgroundName != null || effectName != null || logoName != null)
            {
                JacketData jacketData = new JacketData(leftBodyName, leftFaceName, leftMakingName, rightBodyName, rightFaceName, rightMakingName, backgroundName, effectName, logoName);
                if (jacketImageGameObject == null)
                {
                    // The first call creates the picture under jacketContainer and resets its
                    // scale to one.
                    jacketImageGameObject = JacketImage.Create(jacketData, jacketContainer, false);
                    jacketImageGameObject.transform.localScale = Vector3.one;
                }
                else
                {
                    // Later calls pass the existing object back in rather than creating another
                    // picture under the container.
                    JacketImage.Create(jacketData, jacketImageGameObject);
                }
            }
        }

        /// <summary>
        /// Reacts to a wearer choice by name: "PersonA_Btn", "PersonB_Btn" or "BothPerson_Btn". It
        /// reads jacketBuyInfo, so SetData must have run first. Only image names change; the point
        /// labels keep the values SetData computed.
        /// </summary>
        public void SwitchButtonHandler(string tabName)
        {
            PlayerCharacter rightPerson = currentPlayerCharacterGroup.player_character_list[rightPersonIndex];
            PlayerCharacter leftPerson = currentPlayerCharacterGroup.player_character_list[leftPersonIndex];
            // Image names of the item being bought, as drawn on each character. Every case below
            // picks one or both of them.
            string leftName = JacketCharacterData.GetImageName(leftPerson.m_character_id, GlobalData.MasterData.GetMJacketMaterialImage(jacketBuyInfo.jacketMaterial.id));
            string rightName = JacketCharacterData.GetImageName(rightPerson.m_character_id, GlobalData.MasterData.GetMJacketMaterialImage(jacketBuyInfo.jacketMaterial.id));

            switch (tabName)
            {
                // Item on the left character only. The right character goes back to what it wears
                // now, or to its master default when its slot is 0.
                case "PersonA_Btn":
                    switch (jacketBuyInfo.jacketMaterial.type)
                    {
                        case (int)MJacketMaterial.JacketMaterialType.MAKE:
                            leftMakingName = leftName;
                            // A slot id of 0 on the player character falls back to the slot id
                            // stored on the master character record.
                            if (currentPlayerCharacterGroup.player_character_list[rightPersonIndex].making_m_jacket_material_id == 0)
                            {
                                rightMakingName = JacketCharacterData.GetImageName(characterRight.id, GlobalData.MasterData.GetMJacketMaterialImage(characterRight.making_m_jacket_material_id));
                            }
                            else
                            {
                                rightMakingName = JacketCharacterData.GetImageName(rightPerson.m_character_id, GlobalData.MasterData.GetMJacketMaterialImage(rightPerson.making_m_jacket_material_id));
                            }
                            break;
                        case (int)MJacketMaterial.JacketMaterialType.FACE:
                            leftFaceName = leftName;
                            if (currentPlayerCharacterGroup.player_character_list[rightPersonIndex].face_m_jacket_material_id == 0)
                            {
                                rightFaceName = JacketCharacterData.GetImageName(characterRight.id, GlobalData.MasterData.GetMJacketMaterialImage(characterRight.face_m_jacket_material_id));
                            }
                            else
                            {
                                rightFaceName = JacketCharacterData.GetImageName(rightPerson.m_character_id, GlobalData.MasterData.GetMJacketMaterialImage(rightPerson.face_m_jacket_material_id));
                            }
                            break;
                        case (int)MJacketMaterial.JacketMaterialType.BODY:
                            leftBodyName = leftName;
                            if (currentPlayerCharacterGroup.player_character_list[rightPersonIndex].body_m_jacket_material_id == 0)
                            {
                                rightBodyName = JacketCharacterData.GetImageName(characterRight.id, GlobalData.MasterData.GetMJacketMaterialImage(characterRight.body_m_jacket_material_id));
                            }
                            else
                            {
                                rightBodyName = JacketCharacterData.GetImageName(rightPerson.m_character_id, GlobalData.MasterData.GetMJacketMaterialImage(rightPerson.body_m_jacket_material_id));
                            }
                            break;
                        // Other types are group-wide, so no name changes, but the picture is still
                        // redrawn.
                        default:
                            break;
                    }
                    ShowJacketPhoto();
                    break;
                // Item on the right character only. The left character goes back to its worn item,
                // or to its master default when its slot is empty.
                case "PersonB_Btn":
                    switch (jacketBuyInfo.jacketMaterial.type)
                    {
                        case (int)MJacketMaterial.JacketMaterialType.MAKE:
                            if (leftPerson.making_m_jacket_material_id == 0)
                            {
                                leftMakingName = JacketCharacterData.GetImageName(characterLeft.id, GlobalData.MasterData.GetMJacketMaterialImage(characterLeft.making_m_jacket_material_id));
                            }
                            else
                            {
                                leftMakingName = JacketCharacterData.GetImageName(leftPerson.m_character_id, GlobalData.MasterData.GetMJacketMaterialImage(leftPerson.making_m_jacket_material_id));
                            }
                            rightMakingName = rightName;
                            break;
                        case (int)MJacketMaterial.JacketMaterialType.FACE:
                            if (leftPerson.face_m_jacket_material_id == 0)
                            {
                                leftFaceName = JacketCharacterData.GetImageName(characterLeft.id, GlobalData.MasterData.GetMJacketMaterialImage(characterLeft.face_m_jacket_material_id));
                            }
                            else
                            {
                                leftFaceName = JacketCharacterData.GetImageName(leftPerson.m_character_id, GlobalData.MasterData.GetMJacketMaterialImage(leftPerson.face_m_jacket_material_id));
                            }
                            rightFaceName = rightName;
                            break;
                        case (int)MJacketMaterial.JacketMaterialType.BODY:
                            if (leftPerson.body_m_jacket_material_id == 0)
                            {
                                leftBodyName = JacketCharacterData.GetImageName(characterLeft.id, GlobalData.MasterData.GetMJacketMaterialImage(characterLeft.body_m_jacket_material_id));
                            }
                            else
                            {
                                leftBodyName = JacketCharacterData.GetImageName(leftPerson.m_character_id, GlobalData.MasterData.GetMJacketMaterialImage(leftPerson.body_m_jacket_material_id));
                            }
                            rightBodyName = rightName;
                            break;
                        default:
                            break;
                    }
                    ShowJacketPhoto();
                    break;
                // Both characters wear the item, so both names for the matching slot are replaced.
                case "BothPerson_Btn":
                    switch (jacketBuyInfo.jacketMaterial.type)
                    {
                        case (int)MJacketMaterial.JacketMaterialType.MAKE:
                            leftMakingName = leftName;
                            rightMakingName = rightName;
                            break;
                        case (int)MJacketMaterial.JacketMaterialType.FACE:
                            leftFaceName = leftName;
                            rightFaceName = rightName;
                            break;
                        case (int)MJacketMaterial.JacketMaterialType.BODY:
                            leftBodyName = leftName;
                            rightBodyName = rightName;
                            break;
                        default:
                            break;
                    }
                    ShowJacketPhoto();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Checks package capacity first and either shows the full-package dialog or starts the
        /// purchase. Example: space 98, limit 100 and an item space of 3 gives 101 &gt; 100, so the
        /// package counts as full.
        /// </summary>
        private void BuyBtnClicked()
        {
            int packageSpace = BELLocalPlayerData.GetPackageSpace();
            int packageLimit = PlayerDataGetter.GetPlayerJacketLimit().jacket_material_limit_num;
            // A package that is already exactly at its limit counts as full whatever the item's
            // space.
            if (packageSpace == packageLimit || packageSpace + jacketBuyInfo.jacketMaterial.space > packageLimit)
            {
                ShowFullPackage();
                // The try-on dialog closes so that only the full-package dialog remains.
                Destroy(gameObject);
            }
            else
            {
                // The buy logic is added as a component of this dialog, so closing the dialog also
                // removes it. BuyItemFinish is its completion callback.
                BELShopBuyItemLogic buyItem = gameObject.AddComponent<BELShopBuyItemLogic>();
                buyItem.itemShopId = jacketBuyInfo.id;
                buyItem.buyNum = buyCount;
                buyItem.functionDel = BuyItemFinish;
                buyItem.launch = true;
            }
        }

        /// <summary>
        /// Opens the full-package dialog under the scene UI container with its buttons shown. Space
        /// and limit are read again at this point instead of being passed in from BuyBtnClicked.
        /// </summary>
        private void ShowFullPackage()
        {
            GameObject jacketPackageFullGameObject = GameObjectFactory.Create("Game/Main/Present/Prefab/PackageFull", SceneConstant.UIContainer.transform);
            PackageFull jacketPackageFull = jacketPackageFullGameObject.GetComponent<PackageFull>();
            jacketPackageFull.ShowButton();
            jacketPackageFull.SetData(BELLocalPlayerData.GetPackageSpace(), PlayerDataGetter.GetPlayerJacketLimit().jacket_material_limit_num, true);
        }

        /// <summary>
        /// Completion callback of the purchase. On success it opens the success dialog, refreshes
        /// the header currencies from the response and closes this dialog. On failure nothing
        /// happens here and the dialog stays open.
        /// </summary>
        private void BuyItemFinish(bool succeed, object obj)
        {
            // The result object is cast with "as" and is read only in the success branch.
            BELResponse response = obj as BELResponse;
            if (succeed)
            {
                GameObject jacketGachaBuySucceedDialogGameObject = GameObjectFactory.Create("Game/Main/Shop/Prefab/ShopJacketGachaBuySuccessDlg", SceneConstant.UIContainer.transform);
                ShopJacketGachaBuySuccessDlg shopJacketGachaBuySuccessDlg = jacketGachaBuySucceedDialogGameObject.GetComponent<ShopJacketGachaBuySuccessDlg>();
                shopJacketGachaBuySuccessDlg.SetJacketData(jacketBuyInfo);
                shopJacketGachaBuySuccessDlg.goToJacketBtn.gameObject.SetActive(true);
                SceneConstant.sceneContainer.header.SetMoneyNum(response.UPDATE_INFO.player.money);
                // The header shows paid coin and free_coin as one summed number.
                SceneConstant.sceneContainer.header.SetCoinNum(response.UPDATE_INFO.player.coin + response.UPDATE_INFO.player.free_coin);
                Destroy(this.gameObject);
            }
        }

        /// <summary>
        /// Public so other objects can close the dialog as well as its own close button.
        /// </summary>
        public void CloseBtnClicked()
        {
            Destroy(gameObject);
        }

        /// <summary>
        /// Detaches exactly the two listeners Start attached, so the buttons keep no references to
        /// a destroyed dialog.
        /// </summary>
        private void OnDestroy()
        {
            closeBtn.onClick.RemoveListener(CloseBtnClicked);
            buyBtn.onClick.RemoveListener(BuyBtnClicked);
        }

        /*
         * 该方法纠正角色组的jacket数据，由于用户双人服装点数减少，需要根据情况进行调整
         * 
         * ->情形一：如果请求数据中背景、效果、标识id不为0，但用于购买数为0，则重置为0
         * ->情形二：如果双人共用的部分，例如添胸服，只购买了一件，同时两个人都穿的同一件添加胸服
         *      -> 1. 1P的m_character_id 小于 2P的m_character_id，2P穿着的发生变化
         *      -> 2. 1P的m_character_id 大于 2P的m_character_id，1P穿着的发生变化
         */
        public void RectifyCharacterGroupJacket()
        {
            // Unlike SetData, this works on raw list positions 0 and 1, not the left/right
            // indices. Its changes are written straight into currentPlayerCharacterGroup, which
            // Awake then uses to build everything else.
            if (currentPlayerCharacterGroup.background_m_jacket_material_id != 0)
            {
                int backgroundNum = BELLocalPlayerData.GetPlayerItemNum(currentPlayerCharacterGroup.background_m_jacket_material_id);
                if (backgroundNum == 0)
                {
                    currentPlayerCharacterGroup.background_m_jacket_material_id = 0;
                }
            }
            if (currentPlayerCharacterGroup.effect_m_jacket_material_id != 0)
            {
                int effectNum = BELLocalPlayerData.GetPlayerItemNum(currentPlayerCharacterGroup.effect_m_jacket_material_id);
                if (effectNum == 0)
                {
                    currentPlayerCharacterGroup.effect_m_jacket_material_id = 0;
                }
            }
            if (currentPlayerCharacterGroup.logo_m_jacket_material_id != 0)
            {
                int logoNum = BELLocalPlayerData.GetPlayerItemNum(currentPlayerCharacterGroup.logo_m_jacket_material_id);
                if (logoNum == 0)
                {
                    currentPlayerCharacterGroup.logo_m_jacket_material_id = 0;
                }
            }
            // Entry 0 and entry 1 of the list here, which may be drawn on the right and left
            // respectively.
            PlayerCharacter leftPerson = currentPlayerCharacterGroup.player_character_list[0];
            PlayerCharacter rightPerson = currentPlayerCharacterGroup.player_character_list[1];
            // The check runs only when both characters wear the same nonzero body item. An owned
            // count of 2 or more leaves both unchanged. A reset restores the master character's
            // default body id. Example: ids 5 and 3 sharing one owned item reset entry 0, because
            // 5 > 3.
            if (leftPerson.body_m_jacket_material_id != 0 && leftPerson.body_m_jacket_material_id == rightPerson.body_m_jacket_material_id)
            {
                int count = BELLocalPlayerData.GetPlayerItemNum(leftPerson.body_m_jacket_material_id);
                if (count == 1)
                {
                    if (leftPerson.m_character_id > rightPerson.m_character_id)
                    {
                        leftPerson.body_m_jacket_material_id = GlobalData.MasterData.GetMcharacter(leftPerson.m_character_id).body_m_jacket_material_id;
                    }
                    else
                    {
                        rightPerson.body_m_jacket_material_id = GlobalData.MasterData.GetMcharacter(rightPerson.m_character_id).body_m_jacket_material_id;
                    }
                }
            }
            // Same rule as the body slot, applied to face items.
            if (leftPerson.face_m_jacket_material_id != 0 && leftPerson.face_m_jacket_material_id == rightPerson.face_m_jacket_material_id)
            {
                int count = BELLocalPlayerData.GetPlayerItemNum(leftPerson.face_m_jacket_material_id);
                if (count == 1)
                {
                    if (leftPerson.m_character_id > rightPerson.m_character_id)
                    {
                        leftPerson.face_m_jacket_material_id = GlobalData.MasterData.GetMcharacter(leftPerson.m_character_id).face_m_jacket_material_id;
                    }
                    else
                    {
                        rightPerson.face_m_jacket_material_id = GlobalData.MasterData.GetMcharacter(rightPerson.m_character_id).face_m_jacket_material_id;
                    }
                }
            }
            // Same rule again for makeup items. The slots are checked one by one, so one character
            // can lose a face item while keeping a shared body item.
            if (leftPerson.making_m_jacket_material_id != 0 && leftPerson.making_m_jacket_material_id == rightPerson.making_m_jacket_material_id)
            {
                int count = BELLocalPlayerData.GetPlayerItemNum(leftPerson.making_m_jacket_material_id);
                if (count == 1)
                {
                    if (leftPerson.m_character_id > rightPerson.m_character_id)
                    {
                        leftPerson.making_m_jacket_material_id = GlobalData.MasterData.GetMcharacter(leftPerson.m_character_id).making_m_jacket_material_id;
                    }
                    else
                    {
                        rightPerson.making_m_jacket_material_id = GlobalData.MasterData.GetMcharacter(rightPerson.m_character_id).making_m_jacket_material_id;
                    }
                }
            }
        }
    }
}
