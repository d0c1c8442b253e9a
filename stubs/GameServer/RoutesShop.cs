// Game-server stand-in: the routes of gacha and shop: gacha list and draw, age and charge limit, verify, item purchase, purchase history.
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class GameServerStandIn
    {
        /// <summary>The route's plain effect on the player and its reply; null when the route is not one of these.</summary>
        private JsonObject ShopRoute(string path, JsonObject body, PlayerRecord player)
        {
            return null;
        }

        /// <summary>What these jobs add to the sign-in reply.</summary>
        private void ShopSignIn(JsonObject reply, PlayerRecord player)
        {
        }
    }
}
