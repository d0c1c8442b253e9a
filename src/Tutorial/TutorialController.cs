/*
 * Tracks tutorial progress in PlayerPrefs and shows or removes the two tutorial prefabs. Flags are
 * stored under fixed keys, with the per-tutorial completion states packed as bits in one integer,
 * currentTutorialValue. The main tutorial and MyPage button prefabs are kept in static fields, so
 * a Show call reuses an existing instance until the matching Destroy clears the field.
 * MyPageTutorial calls DestroyMyPageTutorial once a page has been opened, and callers reach this
 * class through getInstance.
 */
using UnityEngine;

using Game.Scenario;
using Game.Common.Scene;
using Game.Common.Factory;
using Game.Main.MyPage;
using Game.Main;


namespace Game.Tutorial
{
    /// <summary>
    /// チュートリアルコントローラー
    /// </summary>
    public class TutorialController : MonoBehaviour
    {
        /// <summary>
        /// These are static, so every instance, including the one returned by getInstance, sees the
        /// same objects.
        /// </summary>
        public static GameObject tutorialMain; //チュートリアルのメイン
        public static GameObject myPageTutorial; //マイページのチュートリアル用ボタン（シナリオでのチュートリアル時のみ表示）
        public static string currentPageStr; //現在表示中のPage番号

        public bool isTutorialUser
        {
            // A missing key reads as 0, so a player with no saved value is not a tutorial user.
            get { return PlayerPrefs.GetInt(tutorialUser) == 1; }
            set { PlayerPrefs.SetInt(tutorialUser, value ? 1 : 0); }
        }
        public string currentStep
        {
            get { return PlayerPrefs.GetString(tutorialCurrentStep); }
            set { PlayerPrefs.SetString(tutorialCurrentStep, value); }
        }
        public string currentMypageStep
        {
            get { return PlayerPrefs.GetString(tutorialMypageStep); }
            set { PlayerPrefs.SetString(tutorialMypageStep, value); }
        }
        public string currentPageNum
        {
            get { return PlayerPrefs.GetString(tutorialCurrentPageNum); }
            set { PlayerPrefs.SetString(tutorialCurrentPageNum, value); }
        }

        //０：未実施　１：実施
        public int currentTutorialValue
        {
            // A missing key reads as 0, so every IsEnd flag below reads true and
            // scenarioIsFirstAdd reads false until bits are set, for example by storing
            // GetAllTutorialValue().
            get { return PlayerPrefs.GetInt(currentTutorialValueStr); }
            set { PlayerPrefs.SetInt(currentTutorialValueStr, value); }
        }

        public bool gachaTutorialIsEnd
        {
            // A set bit means the tutorial is still pending. Setting true clears the bit and
            // false sets it, so setting the same value twice leaves the other bits as they are.
            get { return ((currentTutorialValue & 0x01) != 0x01); }
            // Worked example: from 0x7f, setting true gives 0x7e; the getter then sees bit 0x01
            // clear and returns true.
            set
            {
                if(value){
                    currentTutorialValue &= ~0x01;
                }else{
                    currentTutorialValue |= 0x01;
                }
            }
        }
        public bool scenarioTutorialIsEnd
        {
            // Bits 0x02, 0x04, 0x10 and 0x20 below follow the same inverted rule as 0x01.
            get { return ((currentTutorialValue & 0x02) != 0x02); }
            set
            {
                if (value)
                {
                    currentTutorialValue &= ~0x02;
                }
                else
                {
                    currentTutorialValue |= 0x02;
                }
            }
        }
        public bool scenarioIsAddTicket
        {
            get { return ((currentTutorialValue & 0x04) != 0x04); }
            set
            {
                if (value)
                {
                    currentTutorialValue &= ~0x04;
                }
                else
                {
                    currentTutorialValue |= 0x04;
                }
            }
        }
        public bool scenarioIsFirstAdd
        {
            // Unlike the others, bit 0x08 is direct: a set bit means true, so 0x7f makes this flag
            // true while every IsEnd flag reads false.
            get { return ((currentTutorialValue & 0x08) == 0x08); }
            set
            {
                if (value)
                {
                    currentTutorialValue |= 0x08;
                }
                else
                {
                    currentTutorialValue &= ~0x08;
                }
            }
        }
        public bool secretTutorialIsEnd
        {
            get { return ((currentTutorialValue & 0x10) != 0x10); }
            set
            {
                if (value)
                {
                    currentTutorialValue &= ~0x10;
                }
                else
                {
                    currentTutorialValue |= 0x10;
                }
            }
        }
        public bool secretTipTutorialIsEnd
        {
            get { return ((currentTutorialValue & 0x20) != 0x20); }
            set
            {
                if (value)
                {
                    currentTutorialValue &= ~0x20;
                }
                else
                {
                    currentTutorialValue |= 0x20;
                }
            }
        }

        private static TutorialController _intance;

        /// <summary>
        /// Returns the same instance on every call, creating it on the first.
        /// </summary>
        public static TutorialController getInstance()
        {
            if (_intance == null)
            {
                _intance = new TutorialController();
            }
            return _intance;
        }

        /// <summary>
        /// 全てのチュートリアルがfalseになる（終了する）ときの値
        /// </summary>
        /// <returns></returns>
        public int GetAllTutorialValue()
        {
            int tn = 0;

            // 0x7f sets the lowest seven bits: the six used by the properties here plus 0x40,
            // which none of them reads.
            tn = 0x7f;

            return tn;
        }


        #region AboutPrefs

        /// <summary>
        /// These keys name the saved PlayerPrefs entries; changing one means progress stored under
        /// the old name is no longer read.
        /// </summary>
        private readonly string tutorialUser = "isTutorialUser";
        private readonly string tutorialCurrentStep = "CurrentStep";
        private readonly string tutorialMypageStep = "MypageStep";
        
        private readonly string tutorialCurrentPageNum = "CurrentPageNum";
        private readonly string currentTutorialValueStr = "currentTutorialValue";

        #endregion
        
        #region MainTutorial

        /// <summary>
        /// チュートリアル用のPrefabを表示する。（チュートリアルがMyPageの時のみ利用）
        /// </summary>
        public TutorialMain ShowTutorialMain()
        {
            // An existing object is reused, so repeated calls return the same component instead of
            // stacking prefabs.
            if (tutorialMain==null)
            {
                tutorialMain =  GameObjectFactory.Create("Game/Tutorial/Prefab/TutorialMain", SceneConstant.sceneContainer.transform);
            }
            return tutorialMain.GetComponent<TutorialMain>();
        }

        /// <summary>
        /// チュートリアル用のPrefabを破棄する。（チュートリアルがMyPageの時のみ利用）
        /// </summary>
        public void DestroyTutorialMain()
        {
            if (tutorialMain != null)
            {
                Destroy(tutorialMain);
                // Destroy takes effect at the end of the frame, so the field is cleared right
                // away; a following Show then creates a fresh prefab rather than returning the one
                // being destroyed.
                tutorialMain = null;
            }
        }
        
        #endregion


        #region MYPAGE上の遷移ボタン

        public MyPageTutorial ShowMyPageTutorialSecond()
        {
            if (myPageTutorial == null)
            {
                myPageTutorial = GameObjectFactory.Create("Game/Tutorial/Prefab/MyPageTutorial", SceneConstant.sceneContainer.transform);
            }
            return myPageTutorial.GetComponent<MyPageTutorial>();
        }

        public void DestroyMyPageTutorial()
        {
            if (myPageTutorial != null)
            {
                Destroy(myPageTutorial);
                myPageTutorial = null;
            }
        }
        
        #endregion

    }
}
