using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using Game.Common.Scene;
using Game.Main.MyPage;
using Game.Main.StoryPage;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Stand-ins answer from their input: a lookup finds only what exists, an unserved route is refused.</summary>
    public class StandInTests
    {
        [Fact]
        public void A_page_container_finds_only_the_pages_the_game_opened() => Isolated.Run(typeof(StandInTests), nameof(PageLookup));

        private static void PageLookup()
        {
            GameRun run = GameRun.Start();
            run.SignUp();
            EngineHost.RunFrames(10);
            Transform pages = SceneConstant.sceneContainer.pageContainer;
            Assert.Null(pages.FindChild("GachaDetail"));
            Assert.Null(pages.GetComponentInChildren<TicketCheck>());
            Assert.NotNull(pages.FindChild("MyPage"));
            Assert.All(Enumerable.Range(0, pages.childCount), i => Assert.NotNull(pages.GetChild(i).GetComponent<MonoBehaviour>()));
        }

        [Fact]
        public void A_route_the_server_does_not_have_is_refused() => Isolated.Run(typeof(StandInTests), nameof(Unserved));

        private static void Unserved()
        {
            GameRun run = GameRun.Start();
            using (HttpClient client = new HttpClient())
            {
                HttpResponseMessage reply = client.PostAsync(run.Server.BaseUrl + "/api/player/no_such_route", new StringContent("{}", Encoding.UTF8, "application/json")).Result;
                Assert.Equal(HttpStatusCode.NotFound, reply.StatusCode);
            }
        }
    }
}
