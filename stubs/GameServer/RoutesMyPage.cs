// Game-server stand-in: the routes of My Page and the screens around it: system info, fans, name, snapshots, review reward, login bonus and news.
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class GameServerStandIn
    {
        /// <summary>The route's plain effect on the player and its reply; null when the route is not one of these.</summary>
        private JsonObject MyPageRoute(string path, JsonObject body, PlayerRecord player)
        {
            return null;
        }

        /// <summary>What these jobs add to the sign-in reply.</summary>
        private void MyPageSignIn(JsonObject reply, PlayerRecord player)
        {
        }
    }
}
