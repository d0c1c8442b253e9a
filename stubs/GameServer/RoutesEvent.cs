// Game-server stand-in: the routes of events: info, entry, event scenarios, event jackets, event live battles and ranking.
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class GameServerStandIn
    {
        /// <summary>The route's plain effect on the player and its reply; null when the route is not one of these.</summary>
        private JsonObject EventRoute(string path, JsonObject body, PlayerRecord player)
        {
            return null;
        }

        /// <summary>What these jobs add to the sign-in reply.</summary>
        private void EventSignIn(JsonObject reply, PlayerRecord player)
        {
        }
    }
}
