using System.Collections.Generic;
using System.Linq;
using Game.Common.Api.Model;
using Game.Common.Data;
using Game.Common.Language;
using Game.Common.Popup;
using Game.Common.Scene;
using Game.Main.Jacket;
using Game.Main.MyPage;
using GameServer;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Tests
{
    /// <summary>J31 jacket edit, J32 material selling, J33 snapshot deletion, J34 storage, J50 album, J56 items.</summary>
    public class JacketTests
    {
        [Fact]
        public void Jacket_edit_puts_on_parts_for_both_characters_and_the_scene_and_keeps_them_after_a_new_sign_in()
        {
            using (GameServerStandIn server = new GameServerStandIn(EngineHost.ResourcesRoot))
            {
                server.Start();
                string dataDir = GameRun.NewDataDir();
                Isolated.Run(typeof(JacketTests), nameof(EditAndSave), server, dataDir);
                Isolated.Run(typeof(JacketTests), nameof(SignInAgain), server, dataDir);
            }
        }

        private static void EditAndSave(GameServerStandIn server, string dataDir)
        {
            GameRun run = GameRun.Start(server, dataDir);
            run.SignUp();
            JacketEdit edit = OpenJacketEdit();
            Wear(Thumbs(edit).First(t => t.playerItem.jacketMaterial.sell_price > 0));
            Tab(edit, "CardB_Btn");
            Wear(Thumbs(edit).First(t => t.playerItem.jacketMaterial.sell_price > 0));
            Tab(edit, "Scene_Btn");
            Wear(Thumbs(edit).First(t => t.playerItem.jacketMaterial.sell_price > 0));
            ScenePage scene = edit.tabContainer.GetComponentInChildren<ScenePage>();
            foreach (UnityEngine.UI.Toggle toggle in new[] { scene.logoToggle, scene.effectToggle })
            {
                toggle.isOn = true;
                EngineHost.RunFrames(2);
                Wear(Thumbs(edit).First(t => t.playerItem.jacketMaterial.sell_price > 0));
            }
            GameRun.Tap(edit.saveBtn);
            run.Until(() => GameRun.Popup() != null && GameRun.Popup().textField.text == LanguageJP.SAVE_COMPLETE, "the save's answer");
        }

        private static void SignInAgain(GameServerStandIn server, string dataDir)
        {
            GameRun run = GameRun.Start(server, dataDir);
            run.ToTitle();
            GameRun.Tap(GameRun.Find<Game.StartSplash.StartBumper>().startButton);
            run.Until(() => Application.loadedLevel == (int)SceneEnum.Main, "main scene");
            var group = PlayerDataGetter.GetPlayerCharacterGroupDictionary().Values.Single();
            Assert.All(group.player_character_list, c => Assert.Equal(900 + c.m_character_id, c.body_m_jacket_material_id));
            Assert.Equal(new[] { 402, 502, 602 }, new[] { group.background_m_jacket_material_id, group.logo_m_jacket_material_id, group.effect_m_jacket_material_id });
        }

        /// <summary>My Page's jacket button opens the Jacket page, whose JacketEdit the real prefab carries.</summary>
        private static JacketEdit OpenJacketEdit()
        {
            EngineHost.RunFrames(10);
            GameRun.Tap(GameRun.Find<MyPage>().jacketButton);
            JacketEdit edit = SceneConstant.sceneContainer.pageContainer.FindChild("Jacket").GetComponent<JacketEdit>();
            EngineHost.RunFrames(5);
            return edit;
        }

        /// <summary>The tab's toggle turned on, as its TabButton hands it to the page.</summary>
        private static void Tab(JacketEdit edit, string name)
        {
            edit.transform.Find(name).GetComponent<TabButton>().ToggleOnValueChangedHandler(true);
            EngineHost.RunFrames(5);
        }

        /// <summary>The thumbnails the open page shows.</summary>
        private static List<JacketMakingThumb1> Thumbs(JacketEdit edit)
        {
            return edit.tabContainer.GetComponentsInChildren<JacketMakingThumb1>().Where(t => t.gameObject.activeInHierarchy).ToList();
        }

        private static void Wear(JacketMakingThumb1 thumb)
        {
            thumb.OnPointerClick(new PointerEventData(EventSystem.current));
            EngineHost.RunFrames(2);
        }
    }
}
