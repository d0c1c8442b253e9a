// Game-server stand-in: the routes of live battles, AP recovery, ranking and votes, presents, serial codes.
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class GameServerStandIn
    {
        /// <summary>The route's plain effect on the player and its reply; null when the route is not one of these.</summary>
        private JsonObject LiveRoute(string path, JsonObject body, PlayerRecord player)
        {
            return null;
        }

        /// <summary>What these jobs add to the sign-in reply.</summary>
        private void LiveSignIn(JsonObject reply, PlayerRecord player)
        {
        }
    }
}
