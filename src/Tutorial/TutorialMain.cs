/*
 * Runs a scripted tutorial overlay for the my page, scenario, jacket editing, live, gacha and
 * secret sections by reconfiguring one shared set of UI objects for each page. Each step method is
 * a state machine keyed on a string: it matches the current step code, writes the next code first,
 * lays out the text box, arrow and highlights, and then registers a click listener that calls the
 * same method again. Cursors are split between TutorialController (currentMypageStep, currentStep,
 * currentPageNum and the static currentPageStr) and this component's gacha and secret step fields.
 * Real page controls are highlighted by instantiating copies under btnContainer and forwarding
 * clicks to the originals. Sections end by reporting progress through a BELUpdateTutorialLogic
 * component, by opening another page, or by asking the controller to destroy the overlay.
 */
using DG.Tweening;
using Game.Common.Api;
using Game.Common.Api.BusinessEntities;
using Game.Common.Data;
using Game.Common.Factory;
using Game.Common.MyJacketImage;
using Game.Common.Scene;
using Game.Common.View;
using Game.Main.Jacket;
using Game.Main.MyPage;
using Game.Main.StoryPage;
using Game.Scenario;
using Game.Util;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Game.Tutorial {
    /// <summary>
    /// MonoBehaviour holding references to the overlay pieces. Every public step method
    /// dereferences these fields without null checks, so all of them must be assigned before any
    /// step runs.
    /// </summary>
    public class TutorialMain : MonoBehaviour {

        /// <summary>
        /// Cursor for ShowGachaTutorialNext, which moves it G001 → G002 → G003. The last page sets
        /// it to an empty string, so any later call matches no case and does nothing.
        /// </summary>
        [HideInInspector]
        public string gachaTutorialStep = "G001";

        /// <summary>
        /// Cursor for ShowSecretTutorialNext. SE001 moves it to SE002, and SE002 clears it. SE003
        /// and SE004 run only after SE003 is written back in from outside the switch, which SE002's
        /// overlay tap does.
        /// </summary>
        [HideInInspector]
        public string secretTutorialStep = "SE001";

        /// <summary>
        /// Parent of the text box. It is hidden on pages that show a whole prefab text instead,
        /// such as SE003, J001 and L002, and after J009's save.
        /// </summary>
        public GameObject textContainer;

        /// <summary>
        /// Its sizeDelta and localPosition are set on almost every page and persist between pages,
        /// so a page that sets neither keeps the previous layout. J007 relies on this.
        /// </summary>
        public GameObject tutorialTextArea;

        public Text mainText;

        /// <summary>
        /// Usually shown on pages that advance when btnContainer is tapped, and hidden when an
        /// arrow points at a specific button. S009 and J006 are exceptions: they hide it but still
        /// advance on a btnContainer tap.
        /// </summary>
        public GameObject start;

        /// <summary>
        /// Its Button is the tap target for tap-to-continue pages, and copies of real controls are
        /// parented under it so they show on the overlay. Each such page enables the Button and
        /// adds one listener; that listener disables the Button and removes all listeners before
        /// re-entering the step method.
        /// </summary>
        public GameObject btnContainer;

        /// <summary>
        /// Reusable action button that most pages hide. MypageStep's M001 scenario page and SE002
        /// show it with their own listener. J006 turns it into a frame without a sprite that
        /// carries a copied character icon.
        /// </summary>
        public Button commonBtn;

        /// <summary>
        /// Parent for TutorialArrow prefab instances. Pages move, rotate and toggle this container
        /// rather than individual arrows, so its transform, including rotation, carries over from
        /// page to page.
        /// </summary>
        public GameObject arrowContainer;

        private void Start() {
            
        }

        /// <summary>
        /// Entry point for the my page section. It dispatches on the controller's currentMypageStep
        /// and then on currentStep, comparing against literal names. M001 either shows the scenario
        /// prompt or hands off to the jacket or live sequence by seeding the static currentPageStr
        /// with that sequence's first code. M002 acts only for Scenario. Any other combination
        /// falls through and changes nothing.
        /// </summary>
        public void MypageStep() {
            switch(TutorialController.getInstance().currentMypageStep){
                case "M001":
                    switch(TutorialController.getInstance().currentStep){
                        case("Scenario"):
                            // Fixed layout for this prompt: a 785×140 box at (145,225), with the
                            // arrow container 125 units lower at (135,100).
                            tutorialTextArea.GetComponent<RectTransform>().sizeDelta = new Vector2(785,140);
                            tutorialTextArea.transform.localPosition = new Vector3(145,225,0);
                            tutorialTextArea.SetActive(true);
                            textContainer.SetActive(true);
                            mainText.text = TutorialConst.TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_001;
                            start.SetActive(false);
                            // The new arrow's reference is not stored, so later pages cannot
                            // destroy this arrow on its own.
                            var tempGO = GameObjectFactory.Create("Game/Tutorial/Prefab/TutorialArrow", arrowContainer.transform);
                            arrowContainer.transform.localPosition = new Vector3(135,100,0);
                            commonBtn.gameObject.SetActive(true);
                            // AddListener appends, so commonBtn runs every listener registered on
                            // it so far, not only this one.
                            commonBtn.GetComponent<Button>().onClick.AddListener(delegate {
                                // Starts the scenario at once when the loader check passes, or
                                // when the current character group progress exists and has a
                                // nonzero m_check_point_id. Otherwise it opens the TicketCheck
                                // page on the page container. For example, a null progress, or one
                                // with m_check_point_id 0, combined with a failing loader check
                                // takes the TicketCheck path.
                                if(ScenarioLoaderChecker.GetInstance().CheckIfLoad() ||
                                    ( PlayerDataGetter.GetCurrentPlayerCharacterGroupProgress() != null && PlayerDataGetter.GetCurrentPlayerCharacterGroupProgress().m_check_point_id != 0)){
                                    new ScenarioStarter().Start();
                                }else{
                                    StackViewFactory.Create("Game/Main/StoryPage/Prefab/TicketCheck",SceneConstant.sceneContainer.pageContainer, true);
                                }
                                // Set before the overlay is destroyed, so the next MypageStep call
                                // lands in the M002 branch.
                                TutorialController.getInstance().currentMypageStep = "M002";
                                TutorialController.getInstance().DestroyTutorialMain();
                            });
                            break;
                        case("JacketEdit"):
                            // Seeds the shared static cursor so JacketPageNext starts at its first
                            // case. Without it, JacketPageNext would switch on whatever code an
                            // earlier section left there.
                            TutorialController.currentPageStr = "J001";
                            JacketPageNext();
                            break;
                        case("Live"):
                            // Same seeding for the live section, whose first case is L000.
                            TutorialController.currentPageStr = "L000";
                            LivePageNext();
                            break;
                    }
                    break;
                case("M002"):
                switch(TutorialController.getInstance().currentStep){
                        case("Scenario"):
                            // The overlay is destroyed before the controller's second my page
                            // tutorial is fetched and told to show its scenario page.
                            TutorialController.getInstance().DestroyTutorialMain();
                            TutorialController.getInstance().ShowMyPageTutorialSecond().ShowMyPageOfScenario();
                            break;
                        case("JacketEdit"):
                            break;
                        case("Live"):
                            break;
                    }
                break;
            }
        }

        /// <summary>
        /// Maps the controller's currentPageNum, which survives from one overlay instance to the
        /// next, onto the in-page cursor for ScenarioPageNext. S001 enters at S004, S002 at S007
        /// and S003 at S006; any other value does nothing. For example, S005's ticket button sets
        /// currentPageNum to S003. The next call then runs S006, which sets it to S002, so the call
        /// after that opens the S007 pages.
        /// </summary>
        public void ScenarioStepNext() {
            switch(TutorialController.getInstance().currentPageNum){
                case("S001"):
                    TutorialController.currentPageStr = "S004";
                    ScenarioPageNext();
                    break;
                case("S002"):
                    TutorialController.currentPageStr = "S007";
                    ScenarioPageNext();
                    break;
                case("S003"):
                    TutorialController.currentPageStr = "S006";
                    ScenarioPageNext();
                    break;
            }
        }

        /// <summary>
        /// Scenario pages keyed on the static currentPageStr. Each case writes its successor before
        /// laying out, so a listener that re-enters this method shows the next page. The chains are
        /// S004 → S005 and S007 → S008 → S009 → S010. S006 and S011 are one-shot steps that only
        /// update state.
        /// </summary>
        public void ScenarioPageNext(){
            switch(TutorialController.currentPageStr){
                case("S004"):
                    TutorialController.currentPageStr = "S005";
                    // Removes the my page tutorial layer before the first scenario page is drawn.
                    TutorialController.getInstance().DestroyMyPageTutorial();
                    // S004 is a plain tap-to-continue page: a centred 608×160 box, start shown,
                    // and no arrow or action button.
                    tutorialTextArea.GetComponent<RectTransform>().sizeDelta = new Vector2(608,160);
                    tutorialTextArea.transform.localPosition = new Vector3(0,0,0);
                    tutorialTextArea.SetActive(true);
                    textContainer.SetActive(true);
                    mainText.text = TutorialConst.TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_002;
                    start.SetActive(true);
                    commonBtn.gameObject.SetActive(false);
                    arrowContainer.SetActive(false);
                    // Order matters here. The listener runs S005 first and disables btnContainer
                    // afterwards, so S005 can only be advanced through its instantiated ticket
                    // button.
                    btnContainer.GetComponent<Button>().enabled = true;
                    btnContainer.GetComponent<Button>().onClick.AddListener(delegate{
                        ScenarioPageNext();
                        btnContainer.GetComponent<Button>().enabled=false;
                    });
                    break;
                case("S005"):
                    TutorialController.currentPageStr = "S006";
                    // S005 uses a 660×130 box lifted 16 units, with the ticket button 200 units
                    // below centre and the arrow at y -115 between them.
                    tutorialTextArea.GetComponent<RectTransform>().sizeDelta = new Vector2(660,130);
                    tutorialTextArea.transform.localPosition = new Vector3(0,16,0);
                    tutorialTextArea.SetActive(true);
                    textContainer.SetActive(true);
                    var ticketBtnGo = GameObjectFactory.Instantiate("Game/Main/StoryPage/Prefab/TicketUseBtn", btnContainer.transform);
                    ticketBtnGo.transform.localPosition = new Vector3(0,-200,0);
                    mainText.text = TutorialConst.TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_003;
                    start.SetActive(false);
                    var tempGO2 = GameObjectFactory.Create("Game/Tutorial/Prefab/TutorialArrow", arrowContainer.transform);
                    arrowContainer.SetActive(true);
                    arrowContainer.transform.localPosition = new Vector3(0,-115,0);
                    // Pressing the ticket button starts the scenario and sets currentPageNum to
                    // S003, so the next ScenarioStepNext call resumes at S006.
                    ticketBtnGo.GetComponent<Button>().onClick.AddListener(delegate {
                        new ScenarioStarter().Start();
                        TutorialController.getInstance().currentPageNum = "S003";
                        TutorialController.getInstance().DestroyTutorialMain();
                    });
                    break;
                case("S006"):
                    // S006 shows nothing. It only moves the cursor that outlives the overlay to
                    // S002, so the following ScenarioStepNext opens the S007 pages.
                    TutorialController.getInstance().currentPageNum = "S002";
                    commonBtn.gameObject.SetActive(false);
                    break;
                case("S007"):
                    TutorialController.currentPageStr = "S008";
                    // S007 and S008 share the same centred 670×180 layout and differ only in their
                    // text.
                    tutorialTextArea.GetComponent<RectTransform>().sizeDelta = new Vector2(670,180);
                    tutorialTextArea.transform.localPosition = new Vector3(0,0,0);
                    tutorialTextArea.SetActive(true);
                    textContainer.SetActive(true);
                    mainText.text = TutorialConst.TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_005;
                    start.SetActive(true);
                    commonBtn.gameObject.SetActive(false);
                    arrowContainer.SetActive(false);
                    btnContainer.GetComponent<Button>().enabled = true;
                    // Disabling the Button and clearing its listeners before re-entering stops
                    // this handler from firing again alongside the listener the next page adds to
                    // the same Button.
                    btnContainer.GetComponent<Button>().onClick.AddListener(delegate{
                        btnContainer.GetComponent<Button>().enabled = false;
                        btnContainer.GetComponent<Button>().onClick.RemoveAllListeners();
                        ScenarioPageNext();
                    });
                    break;
                case("S008"):
                    TutorialController.currentPageStr = "S009";
                    tutorialTextArea.GetComponent<RectTransform>().sizeDelta = new Vector2(670,180);
                    tutorialTextArea.transform.localPosition = new Vector3(0,0,0);
                    tutorialTextArea.SetActive(true);
                    textContainer.SetActive(true);
                    mainText.text = TutorialConst.TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_006;
                    start.SetActive(true);
                    commonBtn.gameObject.SetActive(false);
                    arrowContainer.SetActive(false);
                    btnContainer.GetComponent<Button>().enabled = true;
                    btnContainer.GetComponent<Button>().onClick.AddListener(delegate{
                        btnContainer.GetComponent<Button>().enabled = false;
                        btnContainer.GetComponent<Button>().onClick.RemoveAllListeners();
                        ScenarioPageNext();
                    });
                    break;
                case("S009"):
                    TutorialController.currentPageStr = "S010";
                    // S009 places a 655×105 box at (228,-140), with the arrow at (-125,-56) and a
                    // copy of the header ticket at (-198,-30).
                    tutorialTextArea.GetComponent<RectTransform>().sizeDelta = new Vector2(655,105);
                    tutorialTextArea.transform.localPosition = new Vector3(228,-140,0);
                    tutorialTextArea.SetActive(true);
                    textContainer.SetActive(true);
                    mainText.text = TutorialConst.TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_007;
                    // Re-anchors the text box to the top centre of its parent. Later pages set
                    // only size and position, so this anchoring stays in effect for them.
                    tutorialTextArea.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 1);
                    tutorialTextArea.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 1);
                    tutorialTextArea.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
                    start.SetActive(false);
                    // The arrow reference is kept so the tap handler can destroy this particular
                    // instance.
                    var tutorialArrow009 = GameObjectFactory.Create("Game/Tutorial/Prefab/TutorialArrow", arrowContainer.transform);
                    arrowContainer.SetActive(true);
                    arrowContainer.transform.localPosition = new Vector3(-125,-56,0);
                    arrowContainer.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 1);
                    arrowContainer.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 1);
                    arrowContainer.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
                    // Transform.Rotate is relative, so this -135° turn stays on arrowContainer
                    // until S010 applies +135° and restores the earlier orientation.
                    arrowContainer.transform.Rotate(new Vector3(0, 0, -135f));
                    // Copies the header's ticket display so it shows on the overlay. The header
                    // must contain TicketCoinDollarContainer/Ticket; if it does not, FindChild
                    // returns null and the .gameObject access throws.
                    var tempHeaderTicket = GameObjectFactory.Instantiate(SceneConstant.sceneContainer.header.gameObject.transform.FindChild("TicketCoinDollarContainer/Ticket").gameObject, null);
                    // Assigning transform.parent keeps world position and scale. That is why
                    // localScale is reset to one and localPosition is applied after reparenting.
                    tempHeaderTicket.transform.parent = btnContainer.transform;
                    tempHeaderTicket.transform.localScale = Vector3.one;
                    // Keep this order. The localPosition (-198,-30) is applied while the anchors
                    // stretch over btnContainer, and the anchors move to the top centre only
                    // afterwards, so the final placement depends on both steps.
                    tempHeaderTicket.GetComponent<RectTransform>().anchorMax = new Vector2(1, 1);
                    tempHeaderTicket.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0);
                    tempHeaderTicket.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
                    tempHeaderTicket.transform.localPosition = new Vector3(-198,-30,0);
                    tempHeaderTicket.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 1);
                    tempHeaderTicket.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 1);
                    tempHeaderTicket.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
                    btnContainer.GetComponent<Button>().enabled = true;
                    // Besides advancing, this tap destroys the S009 arrow and the header ticket
                    // copy; otherwise both would stay under their containers into S010.
                    btnContainer.GetComponent<Button>().onClick.AddListener(delegate{
                        btnContainer.GetComponent<Button>().enabled = false;
                        btnContainer.GetComponent<Button>().onClick.RemoveAllListeners();
                        Destroy(tutorialArrow009);
                        Destroy(tempHeaderTicket);
                        ScenarioPageNext();
                    });
                    break;
                case("S010"):
                    TutorialController.currentPageStr = "S011";
                    // S010 returns to the centred 670×180 box used by S007 and S008.
                    tutorialTextArea.GetComponent<RectTransform>().sizeDelta = new Vector2(670,180);
                    tutorialTextArea.transform.localPosition = new Vector3(0,0,0);
                    tutorialTextArea.SetActive(true);
                    textContainer.SetActive(true);
                    // Puts the ticket item use button 243 units below centre. Its click goes to
                    // TicketItemUseBtnClickHandler rather than back into this method, so S011 runs
                    // only on a later ScenarioPageNext call.
                    var ticketItemUseBtnGo = GameObjectFactory.Instantiate("Game/Tutorial/Prefab/TicketItemUseBtn", btnContainer.transform);
                    ticketItemUseBtnGo.transform.localPosition = new Vector3(0,-243,0);
                    mainText.text = TutorialConst.TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_008;
                    start.SetActive(false);
                    // Undoes S009's -135° rotation before the new arrow is added.
                    arrowContainer.transform.Rotate(new Vector3(0, 0, 135f));
                    var tempGO3 = GameObjectFactory.Create("Game/Tutorial/Prefab/TutorialArrow", arrowContainer.transform);
                    arrowContainer.SetActive(true);
                    arrowContainer.transform.localPosition = new Vector3(0,-168,0);
                    ticketItemUseBtnGo.GetComponent<Button>().onClick.AddListener(TicketItemUseBtnClickHandler);
                    break;
                case("S011"):
                    // S011 is a closing step. It moves the cursor that outlives the overlay to
                    // J001, hides the overlay pieces and reports progress.
                    TutorialController.getInstance().currentPageNum = "J001";
                    commonBtn.gameObject.SetActive(false);
                    arrowContainer.SetActive(false);
                    tutorialTextArea.SetActive(false);
                    // Set before progress is reported, so the flag is already true when the
                    // update's callback runs.
                    TutorialController.getInstance().scenarioIsAddTicket = true;
                    // Progress is reported by adding a BELUpdateTutorialLogic component, passing
                    // the controller's currentTutorialValue and a callback, and then setting
                    // launch. The same assignments recur in the other closing steps, and the
                    // callback decides what happens next.
                    var UpdateTutorialLogic0 = gameObject.AddComponent<BELUpdateTutorialLogic>();
                    UpdateTutorialLogic0.tutorialValue = TutorialController.getInstance().currentTutorialValue;
                    UpdateTutorialLogic0.functionDel = UpdateTutorialFinish;
                    UpdateTutorialLogic0.launch = true;
                    break;
            }
        }

        /// <summary>
        /// Callback for progress updates. It ignores succeed and obj and destroys the overlay in
        /// every case, so a failed update still closes the page.
        /// </summary>
        private void UpdateTutorialFinish(bool succeed , System.Object obj){
            TutorialController.getInstance().DestroyTutorialMain();
        }

        /// <summary>
        /// Opens the ticket recover popup on the UI container and wires it to the TicketCheck page
        /// already under the page container. The popup gets TicketCheck's TicketItemUse child via
        /// SetData and TicketCheck.CheckAndShowTicket as its checkAndShow callback. A TicketCheck
        /// must exist, such as the one MypageStep opens on its ticket path; otherwise
        /// GetComponentInChildren returns null and the next lines throw. The overlay is destroyed
        /// last.
        /// </summary>
        private void TicketItemUseBtnClickHandler(){
            var obj = GameObjectFactory.Create("Game/Main/StoryPage/Prefab/TicketRecoverPopup", SceneConstant.UIContainer.transform);
            var ticketCheck = SceneConstant.sceneContainer.pageContainer.GetComponentInChildren<TicketCheck>();
            var ct = obj.GetComponent<TicketRecoverPopup>();
            var parent = ticketCheck.container.FindChild("TicketItemUse").gameObject;
            ct.SetData(parent);
            ct.checkAndShow = ticketCheck.CheckAndShowTicket;
            TutorialController.getInstance().DestroyTutorialMain();
        }

        /// <summary>
        /// Shows text 004 in a wide 1000×135 box anchored to the top centre, plus three arrows in a
        /// row under btnContainer at y -426 and x -340, 0 and 340, spaced 340 apart. No click
        /// listener is registered here, so the caller decides how this page ends.
        /// </summary>
        public void ShowArrowAndText(){
            textContainer.GetComponent<RectTransform>().anchorMax = new Vector2(1, 1);
            textContainer.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0);
            textContainer.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
            tutorialTextArea.GetComponent<RectTransform>().sizeDelta = new Vector2(1000,135);
            tutorialTextArea.transform.localPosition = new Vector3(0,-120,0);
            tutorialTextArea.SetActive(true);
            tutorialTextArea.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 1);
            tutorialTextArea.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 1);
            tutorialTextArea.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
            textContainer.SetActive(true);
            mainText.text = TutorialConst.TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_004;
            start.SetActive(false);
            var tempGO4 = GameObjectFactory.Create("Game/Tutorial/Prefab/TutorialArrow", arrowContainer.transform);
            // The original arrow container is moved under btnContainer and placed at (-340,-426),
            // using the same order as S009: anchors stretched first, then position, then anchors
            // at the top centre.
            arrowContainer.transform.parent = btnContainer.transform;
            arrowContainer.GetComponent<RectTransform>().anchorMax = new Vector2(1, 1);
            arrowContainer.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0);
            arrowContainer.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
            arrowContainer.transform.localPosition = new Vector3(-340,-426,0);
            arrowContainer.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 1);
            arrowContainer.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 1);
            arrowContainer.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
            // Instantiating arrowContainer copies it together with its arrow child, so each copy
            // is a complete arrow. Each copy is then reparented, rescaled to one and placed with
            // the same anchor sequence as the original.
            var tempGO5 = GameObjectFactory.Instantiate(arrowContainer, null);
            tempGO5.transform.parent = btnContainer.transform;
            tempGO5.transform.localScale = Vector3.one;
            tempGO5.GetComponent<RectTransform>().anchorMax = new Vector2(1, 1);
            tempGO5.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0);
            tempGO5.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
            tempGO5.transform.localPosition = new Vector3(0,-426,0);
            tempGO5.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 1);
            tempGO5.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 1);
            tempGO5.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
            var tempGO6 = GameObjectFactory.Instantiate(arrowContainer, null);
            tempGO6.transform.parent = btnContainer.transform;
            tempGO6.transform.localScale = Vector3.one;
            tempGO6.GetComponent<RectTransform>().anchorMax = new Vector2(1, 1);
            tempGO6.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0);
            tempGO6.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
            tempGO6.transform.localPosition = new Vector3(340,-426,0);
            tempGO6.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 1);
            tempGO6.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 1);
            tempGO6.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
        }

        /// <summary>
        /// Single tap-through page showing text 009 in a centred 670×205 box. On tap it sets
        /// scenarioTutorialIsEnd and reports progress, with UpdateTutorialFinish closing the
        /// overlay.
        /// </summary>
        public void ShowJacketCheckPointTutorial(){
            tutorialTextArea.GetComponent<RectTransform>().sizeDelta = new Vector2(670,205);
            tutorialTextArea.transform.localPosition = new Vector3(0,0,0);
            tutorialTextArea.SetActive(true);
            textContainer.SetActive(true);
            mainText.text = TutorialConst.TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_009;
            start.SetActive(true);
            commonBtn.gameObject.SetActive(false);
            arrowContainer.SetActive(false);
            btnContainer.GetComponent<Button>().enabled = true;
            btnContainer.GetComponent<Button>().onClick.AddListener(delegate{
                // The flag is set on the controller before the progress update component is added.
                TutorialController.getInstance().scenarioTutorialIsEnd = true;
                var UpdateTutorialLogic = gameObject.AddComponent<BELUpdateTutorialLogic>();
                UpdateTutorialLogic.tutorialValue = TutorialController.getInstance().currentTutorialValue;
                UpdateTutorialLogic.functionDel = UpdateTutorialFinish;
                UpdateTutorialLogic.launch = true;
            });
        }

        /// <summary>
        /// Three tap-through gacha pages driven by gachaTutorialStep, each a centred box with its
        /// own size. G001 and G002 chain by re-entry. G003 clears the step; its tap sets
        /// gachaTutorialIsEnd and reports progress, and the callback destroys the overlay.
        /// </summary>
        public void ShowGachaTutorialNext(){
            switch(gachaTutorialStep){
                case "G001":
                    gachaTutorialStep = "G002";
                    tutorialTextArea.GetComponent<RectTransform>().sizeDelta = new Vector2(625,240);
                    tutorialTextArea.transform.localPosition = new Vector3(0,0,0);
                    tutorialTextArea.SetActive(true);
                    textContainer.SetActive(true);
                    mainText.text = TutorialConst.TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_010;
                    start.SetActive(true);
                    commonBtn.gameObject.SetActive(false);
                    arrowContainer.SetActive(false);
                    btnContainer.GetComponent<Button>().enabled = true;
                    btnContainer.GetComponent<Button>().onClick.AddListener(delegate{
                        btnContainer.GetComponent<Button>().enabled = false;
                        btnContainer.GetComponent<Button>().onClick.RemoveAllListeners();
                        ShowGachaTutorialNext();
                    });
                    break;
                case "G002":
                    gachaTutorialStep = "G003";
                    tutorialTextArea.GetComponent<RectTransform>().sizeDelta = new Vector2(610,160);
                    tutorialTextArea.transform.localPosition = new Vector3(0,0,0);
                    tutorialTextArea.SetActive(true);
                    textContainer.SetActive(true);
                    mainText.text = TutorialConst.TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_011;
                    start.SetActive(true);
                    commonBtn.gameObject.SetActive(false);
                    arrowContainer.SetActive(false);
                    btnContainer.GetComponent<Button>().enabled = true;
                    btnContainer.GetComponent<Button>().onClick.AddListener(delegate{
                        btnContainer.GetComponent<Button>().enabled = false;
                        btnContainer.GetComponent<Button>().onClick.RemoveAllListeners();
                        ShowGachaTutorialNext();
                    });
                    break;
                case "G003":
                    // Cleared rather than advanced, so calling again after the last page matches
                    // no case.
                    gachaTutorialStep = string.Empty;
                    tutorialTextArea.GetComponent<RectTransform>().sizeDelta = new Vector2(610,190);
                    tutorialTextArea.transform.localPosition = new Vector3(0,0,0);
                    tutorialTextArea.SetActive(true);
                    textContainer.SetActive(true);
                    mainText.text = TutorialConst.TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_012;
                    start.SetActive(true);
                    commonBtn.gameObject.SetActive(false);
                    arrowContainer.SetActive(false);
                    btnContainer.GetComponent<Button>().enabled = true;
                    btnContainer.GetComponent<Button>().onClick.AddListener(delegate{
                        TutorialController.getInstance().gachaTutorialIsEnd = true;
                        var UpdateTutorialLogic = gameObject.AddComponent<BELUpdateTutorialLogic>();
                        UpdateTutorialLogic.tutorialValue = TutorialController.getInstance().currentTutorialValue;
                        UpdateTutorialLogic.functionDel = UpdateTutorialFinish;
                        UpdateTutorialLogic.launch = true;
                    });
                    break;
            }
        }

        /// <summary>
        /// Secret section pages driven by secretTutorialStep. SE001 taps through to SE002, which
        /// offers two ways on. The commonBtn reports progress and opens the SecretScenario page
        /// through UpdateTutorialForSecretFinish. An overlay tap reports progress with no callback
        /// and continues to SE003 and SE004, the secret tip pages, which end by refreshing the my
        /// page message count.
        /// </summary>
        public void ShowSecretTutorialNext(){
            switch(secretTutorialStep){
                case "SE001":
                    secretTutorialStep = "SE002";
                    tutorialTextArea.GetComponent<RectTransform>().sizeDelta = new Vector2(612,190);
                    tutorialTextArea.transform.localPosition = new Vector3(0,0,0);
                    tutorialTextArea.SetActive(true);
                    textContainer.SetActive(true);
                    mainText.text = TutorialConst.TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_013;
                    start.SetActive(true);
                    commonBtn.gameObject.SetActive(false);
                    arrowContainer.SetActive(false);
                    btnContainer.GetComponent<Button>().enabled = true;
                    btnContainer.GetComponent<Button>().onClick.AddListener(delegate{
                        btnContainer.GetComponent<Button>().enabled = false;
                        btnContainer.GetComponent<Button>().onClick.RemoveAllListeners();
                        ShowSecretTutorialNext();
                    });
                    break;
                case "SE002":
                    // Cleared here because SE002 does not continue by plain re-entry; the overlay
                    // tap below writes SE003 explicitly.
                    secretTutorialStep = string.Empty;
                    tutorialTextArea.GetComponent<RectTransform>().sizeDelta = new Vector2(735,130);
                    // Same placement as MypageStep's scenario prompt: box at (135,225), with the
                    // arrow container 125 units lower at (135,100).
                    tutorialTextArea.transform.localPosition = new Vector3(135,225,0);
                    tutorialTextArea.SetActive(true);
                    textContainer.SetActive(true);
                    mainText.text = TutorialConst.TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_014;
                    start.SetActive(false);
                    var tempGO7 = GameObjectFactory.Create("Game/Tutorial/Prefab/TutorialArrow", arrowContainer.transform);
                    arrowContainer.transform.localPosition = new Vector3(135,100,0);
                    arrowContainer.SetActive(true);
                    commonBtn.gameObject.SetActive(true);
                    // Replaces commonBtn's image with the read-secret sprite loaded through
                    // PrefabImage.
                    commonBtn.GetComponent<Image>().sprite = PrefabImage.Get("Game/Main/MyPage/Prefab/Image/btn_read_secret");
                    // AddListener appends, so commonBtn also keeps any listener added earlier on
                    // this instance.
                    commonBtn.GetComponent<Button>().onClick.AddListener(delegate {
                        TutorialController.getInstance().secretTutorialIsEnd = true;
                        var UpdateTutorialLogic = gameObject.AddComponent<BELUpdateTutorialLogic>();
                        UpdateTutorialLogic.tutorialValue = TutorialController.getInstance().currentTutorialValue;
                        UpdateTutorialLogic.functionDel = UpdateTutorialForSecretFinish;
                        UpdateTutorialLogic.launch = true;
                    });
                    btnContainer.GetComponent<Button>().enabled = true;
                    btnContainer.GetComponent<Button>().onClick.AddListener(delegate{
                        btnContainer.GetComponent<Button>().enabled = false;
                        btnContainer.GetComponent<Button>().onClick.RemoveAllListeners();
                        TutorialController.getInstance().secretTutorialIsEnd = true;
                        var UpdateTutorialLogic = gameObject.AddComponent<BELUpdateTutorialLogic>();
                        UpdateTutorialLogic.tutorialValue = TutorialController.getInstance().currentTutorialValue;
                        // No functionDel is set on this update, so it triggers no callback here,
                        // and the code continues to SE003 straight away without waiting for it.
                        UpdateTutorialLogic.launch = true;
                        // Sets SE003 on the TutorialMain the controller returns, then calls
                        // ShowSecretTutorialNext on the controller's TutorialMain, so that call
                        // takes the SE003 branch.
                        TutorialController.getInstance().ShowTutorialMain().secretTutorialStep = "SE003";
                        TutorialController.getInstance().ShowTutorialMain().ShowSecretTutorialNext();
                    });
                    break;
                case "SE003":
                    secretTutorialStep = "SE004";
                    // SE003 hides the text box and shows the SecretTipTutorialText prefab at
                    // btnContainer's centre; tapping destroys the prefab and moves on to SE004.
                    textContainer.SetActive(false);
                    commonBtn.gameObject.SetActive(false);
                    arrowContainer.SetActive(false);
                    var secretTipTutorialGo = GameObjectFactory.Instantiate("Game/Tutorial/Prefab/SecretTipTutorialText", btnContainer.transform);
                    secretTipTutorialGo.transform.localPosition = Vector3.zero;
                    // The Button is cached in a local, so the listener disables and clears the
                    // same component it was added to.
                    var btnContainerSC003 = btnContainer.GetComponent<Button>();
                    btnContainerSC003.enabled = true;
                    btnContainerSC003.onClick.AddListener(delegate{
                        btnContainerSC003.enabled = false;
                        btnContainerSC003.onClick.RemoveAllListeners();
                        Destroy(secretTipTutorialGo);
                        ShowSecretTutorialNext();
                    });
                    break;
                case "SE004":
                    secretTutorialStep = string.Empty;
                    // SE004 is a centred 650×120 tap-through page showing text 015.
                    tutorialTextArea.GetComponent<RectTransform>().sizeDelta = new Vector2(650,120);
                    tutorialTextArea.transform.localPosition = new Vector3(0,0,0);
                    tutorialTextArea.SetActive(true);
                    textContainer.SetActive(true);
                    mainText.text = TutorialConst.TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_015;
                    start.SetActive(true);
                    commonBtn.gameObject.SetActive(false);
                    arrowContainer.SetActive(false);
                    var btnContainerSC004 = btnContainer.GetComponent<Button>();
                    btnContainerSC004.enabled = true;
                    btnContainerSC004.onClick.AddListener(delegate{
                        btnContainerSC004.enabled = false;
                        btnContainerSC004.onClick.RemoveAllListeners();
                        // Marks the secret tip as done and reports progress. The callback
                        // refreshes the my page message count before closing the overlay.
                        TutorialController.getInstance().secretTipTutorialIsEnd = true;
                        var UpdateTutorialLogic = gameObject.AddComponent<BELUpdateTutorialLogic>();
                        UpdateTutorialLogic.tutorialValue = TutorialController.getInstance().currentTutorialValue;
                        UpdateTutorialLogic.functionDel = UpdateTutorialFinishUpdataMessageBoxCount;
                       
                        UpdateTutorialLogic.launch = true;
                    });
                    break;
            }
        }

        /// <summary>
        /// Callback that ignores the result. It refreshes the message box count on the page
        /// container's MyPage child when one exists, and destroys the overlay either way; with no
        /// MyPage child, only the overlay is destroyed.
        /// </summary>
        private void UpdateTutorialFinishUpdataMessageBoxCount(bool succeed , System.Object obj){
            Transform myPageTranform = SceneConstant.sceneContainer.pageContainer.FindChild("MyPage");
            if(myPageTranform != null){
                // The fully qualified name selects the MyPage component type rather than the
                // Game.Main.MyPage namespace.
                myPageTranform.GetComponent<global::Game.Main.MyPage.MyPage>().SetMessageBoxCount();
            }
            TutorialController.getInstance().DestroyTutorialMain();
        }

        /// <summary>
        /// Callback for SE002's commonBtn path. It pushes the SecretScenario page onto the page
        /// container and then destroys the overlay, regardless of succeed.
        /// </summary>
        private void UpdateTutorialForSecretFinish(bool succeed , System.Object obj){
            StackViewFactory.Create("Game/Main/StoryPage/Prefab/SecretScenario", SceneConstant.sceneContainer.pageContainer, true);
            TutorialController.getInstance().DestroyTutorialMain();
        }

        /// <summary>
        /// Single tap-through page showing text 016 in a centred 620×250 box. The tap clears
        /// scenarioIsFirstAdd and reports progress, with UpdateTutorialFinish closing the overlay.
        /// </summary>
        public void ShowScenarioFirstAddTutorial(){
            tutorialTextArea.GetComponent<RectTransform>().sizeDelta = new Vector2(620,250);
            tutorialTextArea.transform.localPosition = new Vector3(0,0,0);
            tutorialTextArea.SetActive(true);
            textContainer.SetActive(true);
            mainText.text = TutorialConst.TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_016;
            start.SetActive(true);
            commonBtn.gameObject.SetActive(false);
            arrowContainer.SetActive(false);
            btnContainer.GetComponent<Button>().enabled = true;
            btnContainer.GetComponent<Button>().onClick.AddListener(delegate{
                TutorialController.getInstance().scenarioIsFirstAdd = false;
                var UpdateTutorialLogic = gameObject.AddComponent<BELUpdateTutorialLogic>();
                UpdateTutorialLogic.tutorialValue = TutorialController.getInstance().currentTutorialValue;
                UpdateTutorialLogic.functionDel = UpdateTutorialFinish;
                UpdateTutorialLogic.launch = true;
            });
        }

        /// <summary>
        /// Jacket editing pages keyed on the static currentPageStr, J001 to J010. Most pages
        /// advance when btnContainer or a copied control is tapped. J009's save listener does not
        /// advance, so J010 appears on the next call, and J010's back button switches the
        /// controller to the live section. Copies of my page and Jacket page controls are placed
        /// under btnContainer so they show on the overlay.
        /// </summary>
        public void JacketPageNext(){
            switch(TutorialController.currentPageStr){
                case("J001"):
                    TutorialController.currentPageStr = "J002";
                    textContainer.SetActive(false);
                    commonBtn.gameObject.SetActive(false);
                    arrowContainer.SetActive(false);
                    // J001 shows the JacketEditTutorialText prefab without the text box; the tap
                    // destroys the prefab and advances.
                    var jacketEditTutorialGo = GameObjectFactory.Instantiate("Game/Tutorial/Prefab/JacketEditTutorialText", btnContainer.transform);
                    jacketEditTutorialGo.transform.localPosition = Vector3.zero;
                    btnContainer.GetComponent<Button>().enabled = true;
                    btnContainer.GetComponent<Button>().onClick.AddListener(delegate{
                        btnContainer.GetComponent<Button>().enabled = false;
                        btnContainer.GetComponent<Button>().onClick.RemoveAllListeners();
                        Destroy(jacketEditTutorialGo);
                        JacketPageNext();
                    });
                    break;
                case("J002"):
                    TutorialController.currentPageStr = "J003";
                    commonBtn.gameObject.SetActive(false);
                    tutorialTextArea.GetComponent<RectTransform>().sizeDelta = new Vector2(600,110);
                    // J002 puts the box on the left at (-266,-100), the JacketMaking copy below it
                    // at (-328,-308) and the arrow between them at (-322,-210).
                    tutorialTextArea.transform.localPosition = new Vector3(-266,-100,0);
                    tutorialTextArea.SetActive(true);
                    textContainer.SetActive(true);
                    mainText.text = TutorialConst.TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_017;
                    start.SetActive(false);
                    // Copies the my page JacketMaking control. The path must exist under the page
                    // container; otherwise FindChild returns null and the access throws.
                    var tempJacketMaking = GameObjectFactory.Instantiate(SceneConstant.sceneContainer.pageContainer.gameObject.transform.FindChild("MyPage/Content/Left/JacketMaking").gameObject, null);
                    tempJacketMaking.transform.parent = btnContainer.transform;
                    tempJacketMaking.transform.localScale = Vector3.one;
                    tempJacketMaking.transform.localPosition = new Vector3(-328,-308,0);
                    var tempGO8 = GameObjectFactory.Create("Game/Tutorial/Prefab/TutorialArrow", arrowContainer.transform);
                    arrowContainer.transform.localPosition = new Vector3(-322,-210,0);
                    arrowContainer.SetActive(true);
                    // The copy's own Button carries the click. It pushes the Jacket page, destroys
                    // the copy and advances to J003. If the copy has no Button, no listener is
                    // added.
                    var jacketMaking = tempJacketMaking.GetComponent<Button>();
                    if(jacketMaking != null){
                        jacketMaking.onClick.AddListener(delegate {
                            // The Jacket page is created before J003 runs, so later pages can find
                            // their Jacket/... paths under the page container.
                            StackViewFactory.Create("Game/Main/Jacket/Prefab/Jacket", SceneConstant.sceneContainer.pageContainer, true);
                            Destroy(tempJacketMaking);
                            JacketPageNext();
                        });
                    }
                    break;
                case("J003"):
                    TutorialController.currentPageStr = "J004";
                    tutorialTextArea.GetComponent<RectTransform>().sizeDelta = new Vector2(605,170);
                    tutorialTextArea.transform.localPosition = new Vector3(0,0,0);
                    tutorialTextArea.SetActive(true);
                    textContainer.SetActive(true);
                    mainText.text = TutorialConst.TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_018;
                    start.SetActive(true);
                    commonBtn.gameObject.SetActive(false);
                    arrowContainer.SetActive(false);
                    var btnContainerJE003 = btnContainer.GetComponent<Button>();
                    btnContainerJE003.enabled = true;
                    btnContainerJE003.onClick.AddListener(delegate{
                        btnContainerJE003.enabled = false;
                        btnContainerJE003.onClick.RemoveAllListeners();
                        JacketPageNext();
                    });
                    break;
                case("J004"):
                    TutorialController.currentPageStr = "J005";
                    commonBtn.gameObject.SetActive(false);
                    tutorialTextArea.GetComponent<RectTransform>().sizeDelta = new Vector2(420,163);
                    // J004 puts the box on the left at (-346,62), the thumbnail copy on the right
                    // at (88,78) and the arrow between them at (-49,73).
                    tutorialTextArea.transform.localPosition = new Vector3(-346,62,0);
                    tutorialTextArea.SetActive(true);
                    textContainer.SetActive(true);
                    mainText.text = TutorialConst.TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_019;
                    start.SetActive(false);
                    // Takes the second entry, GetChild(1), of the CardA page layout; GetChild
                    // throws if the layout has fewer than two children.
                    var jacketThumb = SceneConstant.sceneContainer.pageContainer.gameObject.transform.FindChild("Jacket/Right/JacketContainer/TabContainer/CardA_Page/Mask/Container/LayoutGroup").GetChild(1).gameObject;
                    var tempJacketThumb = GameObjectFactory.Instantiate(jacketThumb, null);
                    tempJacketThumb.transform.parent = btnContainer.transform;
                    // The copy is centre-anchored and given a fixed 250×208 size, so it lands at
                    // (88,78) regardless of how the layout sized the original.
                    tempJacketThumb.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
                    tempJacketThumb.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
                    tempJacketThumb.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
                    tempJacketThumb.GetComponent<RectTransform>().sizeDelta = new Vector2(250,208);
                    tempJacketThumb.transform.localScale = Vector3.one;
                    tempJacketThumb.transform.localPosition = new Vector3(88,78,0);
                    arrowContainer.transform.localPosition = new Vector3(-49,73,0);
                    arrowContainer.SetActive(true);
                    // Rotate is relative. This page adds +90°, and J006 and J008 each add -135°.
                    // Starting from the orientation arrowContainer had on entering J004, the arrow
                    // therefore sits at +90°, -45° and -180° on those three pages.
                    arrowContainer.transform.Rotate(new Vector3(0, 0, 90f));
                    // A Button is added so the copy is clickable. The click is forwarded to the
                    // original thumbnail's JacketMakingThumb1.OnPointerClick with a null event, so
                    // the original must carry that component.
                    var jacketThumbBtn = tempJacketThumb.AddComponent<Button>();
                    if(jacketThumbBtn != null){
                        jacketThumbBtn.onClick.AddListener(delegate {
                            var jacketMakingThumb = jacketThumb.GetComponent<JacketMakingThumb1>();
                            jacketMakingThumb.OnPointerClick(null);
                            Destroy(tempJacketThumb);
                            JacketPageNext();
                        });
                    }
                    break;
                case("J005"):
                    TutorialController.currentPageStr = "J006";
                    commonBtn.gameObject.SetActive(false);
                    tutorialTextArea.GetComponent<RectTransform>().sizeDelta = new Vector2(625,105);
                    tutorialTextArea.transform.localPosition = new Vector3(241,-9.5f,0);
                    tutorialTextArea.SetActive(true);
                    textContainer.SetActive(true);
                    mainText.text = TutorialConst.TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_032;
                    start.SetActive(true);
                    arrowContainer.SetActive(false);
                    // J005 shows a 460×460 copy of the jacket photo at (-306.5,-9) beside the box
                    // at (241,-9.5); the overlay tap destroys the copy and advances.
                    var jacketPhoto = SceneConstant.sceneContainer.pageContainer.gameObject.transform.FindChild("Jacket/Left/Container/JacketPhoto").gameObject;
                    var tempJacketPhoto = GameObjectFactory.Instantiate(jacketPhoto, null);
                    tempJacketPhoto.transform.parent = btnContainer.transform;
                    tempJacketPhoto.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
                    tempJacketPhoto.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
                    tempJacketPhoto.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
                    tempJacketPhoto.GetComponent<RectTransform>().sizeDelta = new Vector2(460,460);
                    tempJacketPhoto.transform.localScale = Vector3.one;
                    tempJacketPhoto.transform.localPosition = new Vector3(-306.5f,-9,0);
                    var btnContainerJE005 = btnContainer.GetComponent<Button>();
                    btnContainerJE005.enabled = true;
                    btnContainerJE005.onClick.AddListener(delegate{
                        btnContainerJE005.enabled = false;
                        btnContainerJE005.onClick.RemoveAllListeners();
                        Destroy(tempJacketPhoto);
                        JacketPageNext();
                    });
                    break;
                case("J006"):
                    TutorialController.currentPageStr = "J007";
                    commonBtn.gameObject.SetActive(false);
                    tutorialTextArea.GetComponent<RectTransform>().sizeDelta = new Vector2(588,128);
                    tutorialTextArea.transform.localPosition = new Vector3(57,-93,0);
                    tutorialTextArea.SetActive(true);
                    textContainer.SetActive(true);
                    mainText.text = TutorialConst.TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_033;
                    start.SetActive(false);
                    // J006 moves the arrow to (-295,-200) and turns it a further -135° toward the
                    // commonBtn frame below it.
                    arrowContainer.transform.localPosition = new Vector3(-295,-200,0);
                    arrowContainer.SetActive(true);
                    arrowContainer.transform.Rotate(new Vector3(0, 0, -135f));
                    commonBtn.gameObject.SetActive(true);
                    // Clears commonBtn's sprite and resizes it to 240×36 at (-423,-248) so it
                    // frames the copied character icon.
                    commonBtn.GetComponent<Image>().sprite = null;
                    commonBtn.GetComponent<RectTransform>().sizeDelta = new Vector2(240,36);
                    commonBtn.transform.localPosition = new Vector3(-423,-248,0);
                    // The CharaSmallIcon_a copy is parented to commonBtn rather than btnContainer
                    // and shrunk to 48×27 at x -88.6 inside it. J007 removes it by destroying
                    // commonBtn's first child.
                    var jacketCharaImg = SceneConstant.sceneContainer.pageContainer.gameObject.transform.FindChild("Jacket/Left/Container/JkPtBg/CharaSmallIcon_a").gameObject;
                    var tempJacketCharaImg = GameObjectFactory.Instantiate(jacketCharaImg, null);
                    tempJacketCharaImg.transform.parent = commonBtn.transform;
                    tempJacketCharaImg.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
                    tempJacketCharaImg.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
                    tempJacketCharaImg.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
                    tempJacketCharaImg.GetComponent<RectTransform>().sizeDelta = new Vector2(48,27);
                    tempJacketCharaImg.transform.localPosition = new Vector3(-88.6f,0, 0);
                    tempJacketCharaImg.transform.localScale = Vector3.one;
                    var btnContainerJE006 = btnContainer.GetComponent<Button>();
                    btnContainerJE006.enabled = true;
                    btnContainerJE006.onClick.AddListener(delegate {
                        btnContainerJE006.enabled = false;
                        btnContainerJE006.onClick.RemoveAllListeners();
                        JacketPageNext();
                    });
                    break;
                case("J007"):
                    TutorialController.currentPageStr = "J008";
                    // J007 changes only the text and keeps J006's layout, arrow and icon.
                    mainText.text = TutorialConst.TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_034;
                    var btnContainerJE007 = btnContainer.GetComponent<Button>();
                    btnContainerJE007.enabled = true;
                    btnContainerJE007.onClick.AddListener(delegate {
                        btnContainerJE007.enabled = false;
                        btnContainerJE007.onClick.RemoveAllListeners();
                        // Relies on the J006 icon copy being commonBtn's first child; it is
                        // destroyed before moving on to J008.
                        Destroy(commonBtn.transform.GetChild(0).gameObject);
                        JacketPageNext();
                    });
                    break;
                case("J008"):
                    TutorialController.currentPageStr = "J009";
                    commonBtn.gameObject.SetActive(false);
                    tutorialTextArea.GetComponent<RectTransform>().sizeDelta = new Vector2(610,160);
                    tutorialTextArea.transform.localPosition = new Vector3(107,85,0);
                    tutorialTextArea.SetActive(true);
                    textContainer.SetActive(true);
                    mainText.text = TutorialConst.TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_021;
                    start.SetActive(false);
                    // J008 copies the CardB tab button and destroys the copy's Toggle, so clicking
                    // the copy does not toggle it. The overlay tap turns on the real CardB Toggle
                    // instead and then destroys the copy.
                    var cardBBtn = SceneConstant.sceneContainer.pageContainer.gameObject.transform.FindChild("Jacket/Right/JacketContainer/TabButtonGroup/CardB_Btn").gameObject;
                    var cardBBtnTutorial = GameObjectFactory.Instantiate(cardBBtn, null);
                    cardBBtnTutorial.transform.parent = btnContainer.transform;
                    cardBBtnTutorial.GetComponent<RectTransform>().sizeDelta = new Vector2(110,50);
                    cardBBtnTutorial.transform.localScale = Vector3.one;
                    // The copy is sized 110×50 and placed at (70.7,306.3), with the arrow below it
                    // at (126,233).
                    cardBBtnTutorial.transform.localPosition = new Vector3(70.7f,306.3f,0);
                    arrowContainer.transform.localPosition = new Vector3(126,233,0);
                    arrowContainer.SetActive(true);
                    arrowContainer.transform.Rotate(new Vector3(0, 0, -135f));
                    Destroy(cardBBtnTutorial.GetComponent<Toggle>());
                    var btnContainerJE008 = btnContainer.GetComponent<Button>();
                    btnContainerJE008.enabled = true;
                    btnContainerJE008.onClick.AddListener(delegate {
                        btnContainerJE008.enabled = false;
                        btnContainerJE008.onClick.RemoveAllListeners();
                        var tempCardBBtn = cardBBtn.GetComponent<Toggle>();
                        tempCardBBtn.isOn = true;
                        Destroy(cardBBtnTutorial);
                        JacketPageNext();
                    });
                    break;
                case("J009"):
                    TutorialController.currentPageStr = "J010";
                    commonBtn.gameObject.SetActive(false);
                    tutorialTextArea.GetComponent<RectTransform>().sizeDelta = new Vector2(484,125);
                    tutorialTextArea.transform.localPosition = new Vector3(-315,48,0);
                    tutorialTextArea.SetActive(true);
                    textContainer.SetActive(true);
                    mainText.text = TutorialConst.TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_022;
                    start.SetActive(false);
                    // Copies the Jacket page's save button. Its click calls JacketEdit.SaveJacket
                    // on the real Jacket page and then destroys the copy. The text and arrow are
                    // hidden only when JacketEdit is found. This listener does not call
                    // JacketPageNext.
                    var jacketSaveBtn = SceneConstant.sceneContainer.pageContainer.gameObject.transform.FindChild("Jacket/Left/Container/ButtonGroup/Button").gameObject;
                    var saveJacketBtnTutorial = GameObjectFactory.Instantiate(jacketSaveBtn, null);
                    saveJacketBtnTutorial.transform.parent = btnContainer.transform;
                    saveJacketBtnTutorial.transform.localScale = Vector3.one;
                    saveJacketBtnTutorial.transform.localPosition = new Vector3(-351,237,0);
                    arrowContainer.transform.localPosition = new Vector3(-345,194,0);
                    arrowContainer.SetActive(true);
                    var btnSave = saveJacketBtnTutorial.GetComponent<Button>();
                    if(btnSave != null){
                        btnSave.onClick.AddListener(delegate {
                        var jacketEdit = SceneConstant.sceneContainer.pageContainer.gameObject.transform.FindChild("Jacket").GetComponent<JacketEdit>();
                        if(jacketEdit != null){
                            jacketEdit.SaveJacket();
                            textContainer.SetActive(false);
                            arrowContainer.SetActive(false);
                        }
                        Destroy(saveJacketBtnTutorial);
                    });
                    }
                    break;
                // J010 writes no successor code. Its back button copy moves the controller into
                // the live section instead.
                case("J010"):
                    commonBtn.gameObject.SetActive(false);
                    tutorialTextArea.GetComponent<RectTransform>().sizeDelta = new Vector2(528,125);
                    tutorialTextArea.transform.localPosition = new Vector3(-308,48,0);
                    tutorialTextArea.SetActive(true);
                    textContainer.SetActive(true);
                    mainText.text = TutorialConst.TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_023;
                    start.SetActive(false);
                    var jacketBackBtn = SceneConstant.sceneContainer.pageContainer.gameObject.transform.FindChild("Jacket/Left/Container/BackBtn").gameObject;
                    var backBtnTutorial = GameObjectFactory.Instantiate(jacketBackBtn, null);
                    backBtnTutorial.transform.parent = btnContainer.transform;
                    backBtnTutorial.transform.localScale = Vector3.one;
                    // The back button copy is placed at (-558,315), with the arrow below it at
                    // (-513,210).
                    backBtnTutorial.transform.localPosition = new Vector3(-558,315,0);
                    arrowContainer.transform.localPosition = new Vector3(-513,210,0);
                    arrowContainer.SetActive(true);
                    var btnBack = backBtnTutorial.GetComponent<Button>();
                    if(btnBack != null){
                        btnBack.onClick.AddListener(delegate {
                        // Resets every cursor the live section reads: currentStep to Live,
                        // currentPageNum and currentPageStr to L000, and currentMypageStep to
                        // M001. The next MypageStep call then takes the M001 Live branch into
                        // LivePageNext. The overlay is destroyed before navigating back.
                        TutorialController.getInstance().currentStep = TutorialStep.Live.ToString();
                        TutorialController.getInstance().currentPageNum = "L000";
                        TutorialController.currentPageStr = "L000";
                        TutorialController.getInstance().currentMypageStep = "M001";
                        TutorialController.getInstance().DestroyTutorialMain();
                        ViewController.GetInstance().Back(null, true);
                    });
                    }
                    break;
            }
        }

        /// <summary>
        /// Live section pages keyed on the static currentPageStr, from L000 to L010, with an extra
        /// L005_2 between L005 and L006. L000 and L003 hand off to other pages and destroy the
        /// overlay, so L001 and L004 start on later calls. The remaining pages chain through
        /// overlay taps, and L010 ends the tutorial.
        /// </summary>
        public void LivePageNext(){
            switch(TutorialController.currentPageStr){
                case("L000"):
                    TutorialController.currentPageStr = "L001";
                    textContainer.SetActive(false);
                    commonBtn.gameObject.SetActive(false);
                    var tempGO10 = GameObjectFactory.Create("Game/Tutorial/Prefab/TutorialArrow", arrowContainer.transform);
                    // The arrow is placed first, turned +60° relative to its current rotation, and
                    // only then re-anchored to the bottom-right corner. Keep this order when
                    // editing.
                    arrowContainer.transform.localPosition = new Vector3(-180,140,0);
                    arrowContainer.transform.Rotate(new Vector3(0, 0, 60));
                    arrowContainer.GetComponent<RectTransform>().anchorMax = new Vector2(1, 0);
                    arrowContainer.GetComponent<RectTransform>().anchorMin = new Vector2(1, 0);
                    arrowContainer.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
                    arrowContainer.SetActive(true);
                    var liveBtn = SceneConstant.sceneContainer.pageContainer.gameObject.transform.FindChild("MyPage/Footer/Live").gameObject;
                    var tempLiveBtn = GameObjectFactory.Instantiate(liveBtn, null);
                    // The Live button copy goes under btnContainer's parent rather than under
                    // btnContainer, making it a sibling of btnContainer.
                    tempLiveBtn.transform.parent = btnContainer.transform.parent;
                    tempLiveBtn.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
                    tempLiveBtn.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
                    tempLiveBtn.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
                    tempLiveBtn.transform.localScale = Vector3.one;
                    // As with the arrow, the copy's position is set before its anchors move to the
                    // bottom-right corner.
                    tempLiveBtn.transform.localPosition = new Vector3(-95,87,0);
                    tempLiveBtn.GetComponent<RectTransform>().anchorMax = new Vector2(1, 0);
                    tempLiveBtn.GetComponent<RectTransform>().anchorMin = new Vector2(1, 0);
                    tempLiveBtn.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
                    var tempBtn = tempLiveBtn.GetComponent<Button>();
                    if(tempBtn != null){
                        // The click opens the Live page and destroys the overlay through
                        // LiveButtonOnClickHandler. currentPageStr is already L001 for the next
                        // call.
                        tempBtn.onClick.AddListener(delegate {
                        LiveButtonOnClickHandler();
                    });
                    }
                    break;
                case("L001"):
                    TutorialController.currentPageStr = "L002";
                    // L001 is a centred 750×155 tap-through page.
                    tutorialTextArea.GetComponent<RectTransform>().sizeDelta = new Vector2(750,155);
                    tutorialTextArea.transform.localPosition = new Vector3(0,0,0);
                    tutorialTextArea.SetActive(true);
                    textContainer.SetActive(true);
                    mainText.text = TutorialConst.TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_024;
                    start.SetActive(true);
                    commonBtn.gameObject.SetActive(false);
                    arrowContainer.SetActive(false);
                    var btnContainerL001 = btnContainer.GetComponent<Button>();
                    btnContainerL001.enabled = true;
                    btnContainerL001.onClick.AddListener(delegate{
                        btnContainerL001.enabled = false;
                        btnContainerL001.onClick.RemoveAllListeners();
                        LivePageNext();
                    });
                    break;
                case("L002"):
                    TutorialController.currentPageStr = "L003";
                    textContainer.SetActive(false);
                    commonBtn.gameObject.SetActive(false);
                    arrowContainer.SetActive(false);
                    // L002 replaces the text box with the LiveGetTutorialText prefab; the tap
                    // destroys the prefab and continues to L003.
                    var liveGetTutorialTextGo = GameObjectFactory.Instantiate("Game/Tutorial/Prefab/LiveGetTutorialText", btnContainer.transform);
                    liveGetTutorialTextGo.transform.localPosition = Vector3.zero;
                    btnContainer.GetComponent<Button>().enabled = true;
                    btnContainer.GetComponent<Button>().onClick.AddListener(delegate{
                        btnContainer.GetComponent<Button>().enabled = false;
                        btnContainer.GetComponent<Button>().onClick.RemoveAllListeners();
                        Destroy(liveGetTutorialTextGo);
                        LivePageNext();
                    });
                    break;
                case("L003"):
                    TutorialController.currentPageStr = "L004";
                    tutorialTextArea.GetComponent<RectTransform>().sizeDelta = new Vector2(545,130);
                    // L003 puts the box at (-112,15), the arrow at (-429,-24) and the jacket copy
                    // at (-385,-194), sized 245.75×220.
                    tutorialTextArea.transform.localPosition = new Vector3(-112,15,0);
                    tutorialTextArea.SetActive(true);
                    textContainer.SetActive(true);
                    mainText.text = TutorialConst.TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_025;
                    start.SetActive(false);
                    var tempGO11 = GameObjectFactory.Create("Game/Tutorial/Prefab/TutorialArrow", arrowContainer.transform);
                    arrowContainer.transform.localPosition = new Vector3(-429,-24,0);
                    arrowContainer.SetActive(true);
                    // Copies the first entry of the Live page's bottom layout, so the Live page
                    // must already be open under the page container.
                    var jacketPKThumb = SceneConstant.sceneContainer.pageContainer.gameObject.transform.FindChild("Live/Bottom/LayOut").GetChild(0).gameObject;
                    var jacketPKTutorial = GameObjectFactory.Instantiate(jacketPKThumb, null);
                    jacketPKTutorial.transform.parent = btnContainer.transform;
                    jacketPKTutorial.GetComponent<RectTransform>().sizeDelta = new Vector2(245.75f, 220);
                    jacketPKTutorial.transform.localScale = Vector3.one;
                    jacketPKTutorial.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
                    jacketPKTutorial.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
                    jacketPKTutorial.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
                    jacketPKTutorial.transform.localPosition = new Vector3(-385,-194,0);
                    var btnJK = jacketPKTutorial.GetComponent<Button>();
                    if(btnJK != null){
                        // Clears the copy's runtime listeners and destroys its
                        // CustomerJacketImage, so clicking the copy runs only the listener added
                        // below, which acts on the original.
                        btnJK.onClick.RemoveAllListeners();
                        Destroy(jacketPKTutorial.GetComponent<CustomerJacketImage>());
                        btnJK.onClick.AddListener(delegate {
                            var jacket = jacketPKThumb.GetComponent<CustomerJacketImage>();
                            // The click does anything only when the original has a
                            // CustomerJacketImage. In that case the copy and the overlay are
                            // destroyed, and L004 starts on a later call.
                            if(jacket != null){
                                jacket.BtnOnClickHandler();
                                Destroy(jacketPKTutorial);
                                TutorialController.getInstance().DestroyTutorialMain();
                            }

                    });
                    }
                    break;
                case("L004"):
                    TutorialController.currentPageStr = "L005";
                    // L004 through L009 share one centred 610×175 layout. Each tap clears
                    // btnContainer's listeners and re-enters to show the next text; L006 also adds
                    // an arrow and a value copy.
                    tutorialTextArea.GetComponent<RectTransform>().sizeDelta = new Vector2(610,175);
                    tutorialTextArea.transform.localPosition = new Vector3(0,0,0);
                    tutorialTextArea.SetActive(true);
                    textContainer.SetActive(true);
                    mainText.text = TutorialConst.TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_026;
                    start.SetActive(true);
                    commonBtn.gameObject.SetActive(false);
                    arrowContainer.SetActive(false);
                    var btnContainerL004 = btnContainer.GetComponent<Button>();
                    btnContainerL004.enabled = true;
                    btnContainerL004.onClick.AddListener(delegate{
                        btnContainerL004.enabled = false;
                        btnContainerL004.onClick.RemoveAllListeners();
                        LivePageNext();
                    });
                    break;
                case("L005"):
                    TutorialController.currentPageStr = "L005_2";
                    tutorialTextArea.GetComponent<RectTransform>().sizeDelta = new Vector2(610,175);
                    tutorialTextArea.transform.localPosition = new Vector3(0,0,0);
                    tutorialTextArea.SetActive(true);
                    textContainer.SetActive(true);
                    mainText.text = TutorialConst.TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_027;
                    start.SetActive(true);
                    commonBtn.gameObject.SetActive(false);
                    arrowContainer.SetActive(false);
                    var btnContainerL005 = btnContainer.GetComponent<Button>();
                    btnContainerL005.enabled = true;
                    btnContainerL005.onClick.AddListener(delegate{
                        btnContainerL005.enabled = false;
                        btnContainerL005.onClick.RemoveAllListeners();
                        LivePageNext();
                    });
                    break;
                case("L005_2"):
                    TutorialController.currentPageStr = "L006";
                    tutorialTextArea.GetComponent<RectTransform>().sizeDelta = new Vector2(610,175);
                    tutorialTextArea.transform.localPosition = new Vector3(0,0,0);
                    tutorialTextArea.SetActive(true);
                    textContainer.SetActive(true);
                    mainText.text = TutorialConst.TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_027_2;
                    start.SetActive(true);
                    commonBtn.gameObject.SetActive(false);
                    arrowContainer.SetActive(false);
                    var btnContainerL005_2 = btnContainer.GetComponent<Button>();
                    btnContainerL005_2.enabled = true;
                    btnContainerL005_2.onClick.AddListener(delegate{
                        btnContainerL005_2.enabled = false;
                        btnContainerL005_2.onClick.RemoveAllListeners();
                        LivePageNext();
                    });
                    break;
                case("L006"):
                    TutorialController.currentPageStr = "L007";
                    tutorialTextArea.GetComponent<RectTransform>().sizeDelta = new Vector2(610,175);
                    tutorialTextArea.transform.localPosition = new Vector3(0,0,0);
                    tutorialTextArea.SetActive(true);
                    textContainer.SetActive(true);
                    mainText.text = TutorialConst.TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_028;
                    start.SetActive(true);
                    commonBtn.gameObject.SetActive(false);
                    // L006 adds a new arrow at (96,-168) and turns the container +90° relative to
                    // its current rotation.
                    var tempGO12 = GameObjectFactory.Create("Game/Tutorial/Prefab/TutorialArrow", arrowContainer.transform);
                    arrowContainer.transform.localPosition = new Vector3(96,-168,0);
                    arrowContainer.SetActive(true);
                    arrowContainer.transform.Rotate(new Vector3(0, 0, 90));
                    // L006 copies the LP element from the LiveResult page, so that page must be
                    // open under the page container.
                    var tempLPValue = SceneConstant.sceneContainer.pageContainer.gameObject.transform.FindChild("LiveResult/Right/Contents/Middle/LP").gameObject;
                    var LPValueTutorial = GameObjectFactory.Instantiate(tempLPValue, null);
                    LPValueTutorial.transform.parent = btnContainer.transform;
                    LPValueTutorial.transform.localScale = Vector3.one;
                    LPValueTutorial.transform.localPosition = new Vector3(309,-170,0);
                    var btnContainerL006 = btnContainer.GetComponent<Button>();
                    btnContainerL006.enabled = true;
                    btnContainerL006.onClick.AddListener(delegate{
                        btnContainerL006.enabled = false;
                        btnContainerL006.onClick.RemoveAllListeners();
                        // The tap destroys the LP copy before re-entering for L007.
                        Destroy(LPValueTutorial);
                        LivePageNext();
                    });
                    break;
                case("L007"):
                    TutorialController.currentPageStr = "L008";
                    tutorialTextArea.GetComponent<RectTransform>().sizeDelta = new Vector2(610,175);
                    tutorialTextArea.transform.localPosition = new Vector3(0,0,0);
                    tutorialTextArea.SetActive(true);
                    textContainer.SetActive(true);
                    mainText.text = TutorialConst.TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_029;
                    start.SetActive(true);
                    commonBtn.gameObject.SetActive(false);
                    arrowContainer.SetActive(false);
                    var btnContainerL007 = btnContainer.GetComponent<Button>();
                    btnContainerL007.enabled = true;
                    btnContainerL007.onClick.AddListener(delegate{
                        btnContainerL007.enabled = false;
                        btnContainerL007.onClick.RemoveAllListeners();
                        LivePageNext();
                    });
                    break;
                case("L008"):
                    TutorialController.currentPageStr = "L009";
                    tutorialTextArea.GetComponent<RectTransform>().sizeDelta = new Vector2(610,175);
                    tutorialTextArea.transform.localPosition = new Vector3(0,0,0);
                    tutorialTextArea.SetActive(true);
                    textContainer.SetActive(true);
                    mainText.text = TutorialConst.TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_030;
                    start.SetActive(true);
                    commonBtn.gameObject.SetActive(false);
                    arrowContainer.SetActive(false);
                    var btnContainerL008 = btnContainer.GetComponent<Button>();
                    btnContainerL008.enabled = true;
                    btnContainerL008.onClick.AddListener(delegate{
                        btnContainerL008.enabled = false;
                        btnContainerL008.onClick.RemoveAllListeners();
                        LivePageNext();
                    });
                    break;
                case("L009"):
                    TutorialController.currentPageStr = "L010";
                    tutorialTextArea.GetComponent<RectTransform>().sizeDelta = new Vector2(610,175);
                    tutorialTextArea.transform.localPosition = new Vector3(0,0,0);
                    tutorialTextArea.SetActive(true);
                    textContainer.SetActive(true);
                    mainText.text = TutorialConst.TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_031;
                    start.SetActive(true);
                    commonBtn.gameObject.SetActive(false);
                    arrowContainer.SetActive(false);
                    var btnContainerL009 = btnContainer.GetComponent<Button>();
                    btnContainerL009.enabled = true;
                    btnContainerL009.onClick.AddListener(delegate{
                        btnContainerL009.enabled = false;
                        btnContainerL009.onClick.RemoveAllListeners();
                        LivePageNext();
                    });
                    break;
                case("L010"):
                    // L010 marks the player as no longer a tutorial user, calls FoxSend,
                    // re-enables the header's coin-buy button and destroys the overlay. It writes
                    // no successor code.
                    TutorialController.getInstance().isTutorialUser = false;
                    FoxSend();
                    SceneConstant.sceneContainer.header.SetCoinBuyBtn(true);
                    TutorialController.getInstance().DestroyTutorialMain();
                    break;
            }
        }

        /// <summary>
        /// Pushes the Live page onto the page container and destroys the overlay; used by L000's
        /// Live button copy.
        /// </summary>
        private void LiveButtonOnClickHandler(){
            StackViewFactory.Create("Game/Main/Live/Prefab/Live", SceneConstant.sceneContainer.pageContainer, true);
            TutorialController.getInstance().DestroyTutorialMain();
        }

        /// <summary>
        /// Passes a fixed constant to sendLtv.
        /// </summary>
        private void FoxSend(){
            FoxPlugin.sendLtv(6186);
        }

        /// <summary>
        /// Requests the guest player list by adding a BELGuestPlayerListLogic component, giving it
        /// GuestPlayerLogicCallBack as its callback, and setting launch.
        /// </summary>
        private void LivePKDataInit(){
            var GuestPlayerListLogic = gameObject.AddComponent<BELGuestPlayerListLogic>();
            GuestPlayerListLogic.functionDel = GuestPlayerLogicCallBack;
            GuestPlayerListLogic.launch = true;
        }

        /// <summary>
        /// Opens the Live page and destroys the overlay only on success. On failure nothing happens
        /// and the overlay stays.
        /// </summary>
        private void GuestPlayerLogicCallBack(bool success, object obj){
            if(success){
                StackViewFactory.Create("Game/Main/Live/Prefab/Live", SceneConstant.sceneContainer.pageContainer, true);
                TutorialController.getInstance().DestroyTutorialMain();
            }
        }
    }
}
