/*
 * Fills the Live page's info panel for the player's current character group: both characters' fan
 * counts, the group's points, total fans, a row of five streak stars and the fever badge. SetData
 * does the filling and hooks the child FeverTime's callback. Live calls ForbiddenFeverTime when
 * fever ends, which clears the stars and swaps the win badge back to the streak badge.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Game.Common.GlobalData;
using Game.Common.Language;
using Game.Common.Api.Model;
using Game.Api.Model.PlayerSignIn;
using Game.Common.Factory;
using Game.Common.Api.BusinessEntities;
using Game.Common.MasterEntities;
using Game.Util;

namespace Game.Main.Live
{
    public class LiveInfo : MonoBehaviour
    {
        private PlayerCharacterGroup currentPlayerGroup;

        public Text totalPt;
        public Text characterAName;
        public Text characterAPt;
        public Text characterBName;
        public Text characterBPt;
        public Text fanNum;
        public GameObject win;
        public GameObject combow;
        public GameObject winTimes;

        public FeverTime feverTimeScript;
        public int successedLiveNum;

        private float currentTime;//缓存本地时间
        /// <summary>
        /// Number of stars; the last one is found under StarMax and the others under star1 to
        /// star4.
        /// </summary>
        int maxStart = 5;

        public void UpdateFeverTimeCallBack()
        {
            // With num 5 and isActive false, ActiveStart returns at its guard, so this only hides
            // the win badge.
            win.gameObject.SetActive(false);
            ActiveStart(5, false);
        }

        public void SetData(Dictionary<int, PlayerCharacterGroup> characterGroupList)
        {
            currentPlayerGroup = BELLocalPlayerData.GetCurrentPlayerCharacterGroup(characterGroupList);
            MCharacter character1 = MasterData.GetMcharacter(currentPlayerGroup.player_character_list[0].m_character_id);
            MCharacter character2 = MasterData.GetMcharacter(currentPlayerGroup.player_character_list[1].m_character_id);
            characterAName.text = "FAN " + string.Format(LanguageJP.CHARACTER_NAME_SPACE, character1.name);
            characterBName.text = "FAN " + string.Format(LanguageJP.CHARACTER_NAME_SPACE, character2.name);
            characterAPt.text = NumberFormat.NumberThreeSprite(currentPlayerGroup.player_character_list[0].fan_num);
            characterBPt.text = NumberFormat.NumberThreeSprite(currentPlayerGroup.player_character_list[1].fan_num);
			totalPt.text = NumberFormat.NumberThreeSprite(currentPlayerGroup.jacket_point);
            // Total fans is the plain sum of the two characters' counts, printed without
            // NumberThreeSprite formatting.
            fanNum.text = (currentPlayerGroup.player_character_list[0].fan_num + currentPlayerGroup.player_character_list[1].fan_num).ToString();
			// Looked up after the texts are set; Live reads this field right after SetData
			// returns.
			feverTimeScript = this.gameObject.GetComponentInChildren<FeverTime>();
			if (null != feverTimeScript)
			{
				feverTimeScript.UpdateFeverTimeCallBack = UpdateFeverTimeCallBack;
			}
			WinStreak();
		}

        /// <summary>
        /// fever time icon
        /// </summary>
        private bool FeverTimeIcon()
        {
            // With no feverTimeScript set, this is treated as not in fever.
            if (null != feverTimeScript && feverTimeScript.isFeverTime())
            {               
                win.SetActive(true);
                winTimes.SetActive(false);
                return true;
            }
            else
            {           
                win.SetActive(false);
                winTimes.SetActive(true);
                return false;
            }
        }

        public void WinStreak()
        {
            bool isFevering = FeverTimeIcon();
            // Sets the shared duringFeverTime flag, which Live.Update polls to detect the end of
            // fever.
            successedLiveNum = currentPlayerGroup.successive_live_num;

            if (isFevering)
            {
               
                PlayerSenceData.duringFeverTime = true;
            }

            // Example: a streak of 3 without fever lights stars 1 to 3, and fever lights all five.
            // A streak of 6 without fever passes 5 and false, which ActiveStart ignores at its
            // guard.
            if (successedLiveNum >= 5 || isFevering)
            {
                ActiveStart(maxStart, isFevering);
            }
            else
            {
                ActiveStart(successedLiveNum, isFevering);
            }
        }

        public void ForbiddenFeverTime()
        {
            // Turns off every star's starOn image, however many were lit.
            for (int i = 1; i <= maxStart; i++)
            {
                if (i == maxStart)
                {
                    combow.transform.Find("StarMax/starOn").GetComponent<Image>().enabled = false;
                }
                else
                {
                    combow.transform.Find("star" + i + "/starOn").GetComponent<Image>().enabled = false;
                }
            }

            win.SetActive(false);
            winTimes.SetActive(true);
        }

        private void ActiveStart(int num, bool isActive = true)
        {
            // Outside fever, a request for all five stars lights none of them here.
            if (!isActive && num == maxStart)
            {
                return;
            }

            // Stars are only switched on here; stars beyond num keep whatever state they had.
            for (int i = 1; i <= num; i++)
            {
                if (i == maxStart)
                {
                    combow.transform.Find("StarMax/starOn").GetComponent<Image>().enabled = true;
                }
                else
                {
                    combow.transform.Find("star" + i + "/starOn").GetComponent<Image>().enabled = true;
                }
            }


        }
    }
}
