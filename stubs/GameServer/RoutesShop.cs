// Game-server stand-in: the routes of gacha and shop: gacha list and draw, age and charge limit, verify, item purchase, purchase history.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer
{
    internal sealed partial class PlayerRecord
    {
        /// <summary>The age band the player gave (1 under 16, 2 from 16 to 19, 3 from 20); 0 until asked.</summary>
        public int AgeRange;
        public List<PurchaseRecord> Purchases = new List<PurchaseRecord>();

        /// <summary>Every material drawn, in order (player_gacha_history_list).</summary>
        public List<GachaDrawRecord> GachaDraws = new List<GachaDrawRecord>();
    }

    /// <summary>A verified store purchase: the yen paid, the coin given and when.</summary>
    internal sealed class PurchaseRecord
    {
        public string OrderId;
        public int JpyAmount;
        public int Coin;
        public int CreatedAt;
    }

    internal sealed class GachaDrawRecord
    {
        public int Id;
        public int MGachaId;
        public int MJacketMaterialId;
        public bool Free;
    }

    public sealed partial class GameServerStandIn
    {
        // The store's signing key, as the Google billing stand-in signs its paid purchases with it.
        private const string StoreKey = "google-billing-stand-in";

        // Order ids of the receipts already verified, whoever sent them.
        private readonly HashSet<string> verifiedOrders = new HashSet<string>(StringComparer.Ordinal);

        /// <summary>Test only: adds money ("el", the currency lives earn) to the player with that device id.</summary>
        public void GiveMoney(string deviceId, int money)
        {
            lock (apiLock)
            {
                players.ByDeviceId(deviceId).Money += money;
            }
        }

        /// <summary>The route's plain effect on the player and its reply; null when the route is not one of these.</summary>
        private JsonObject ShopRoute(string path, JsonObject body, PlayerRecord player)
        {
            switch (path)
            {
                case "/api/gacha/list":
                    return player == null ? Unknown() : Replies.Envelope(master, new JsonObject { ["is_error"] = false }, GachaLists(player));
                case "/api/gacha/pay":
                    return player == null ? Unknown() : GachaPay(Int(body, "m_gacha_id"), player);
                case "/api/charge/age":
                    return player == null ? Unknown() : Age(Int(body, "age_range"), player);
                case "/api/charge/limit":
                    return player == null ? Unknown() : Replies.Envelope(master, new JsonObject { ["is_error"] = false, ["can_charge"] = CanCharge(player, Int(body, "price")) });
                case "/common/api/charge/verify":
                    return player == null ? Unknown() : Verify(body, player);
                case "/api/charge/buy_item":
                    return player == null ? Unknown() : BuyItem(Int(body, "m_item_shop_id"), Int(body, "num"), player);
                case "/api/charge/history":
                    return player == null ? Unknown() : History(player);
                default:
                    return null;
            }
        }

        /// <summary>What these jobs add to the sign-in reply.</summary>
        private void ShopSignIn(JsonObject reply, PlayerRecord player)
        {
            JsonObject lists = GachaLists(player);
            reply["UPDATE_INFO"]["gacha_list"] = lists["gacha_list"].DeepClone();
            reply["UPDATE_INFO"]["player_gacha_history_list"] = lists["player_gacha_history_list"].DeepClone();
        }

        /// <summary>A refusal the client's logic reads (API_INFO.is_error true: it calls back with failure).</summary>
        private JsonObject Refused()
        {
            return Replies.Envelope(master, new JsonObject { ["is_error"] = true });
        }

        /// <summary>The m_gacha rows open now (a time of 0 is no bound), each free while its free draw is unused; and the draw history.</summary>
        private JsonObject GachaLists(PlayerRecord player)
        {
            CsvTable gachas = master.Get("m_gacha");
            int now = PlayerStore.Now();
            JsonArray list = new JsonArray();
            foreach (string[] row in gachas.Rows)
            {
                int start = gachas.CellInt(row, "start_time");
                int end = gachas.CellInt(row, "end_time");
                if ((start != 0 && now < start) || (end != 0 && now > end))
                {
                    continue;
                }
                int id = gachas.CellInt(row, "id");
                list.Add(new JsonObject
                {
                    ["id"] = id,
                    ["name"] = gachas.Cell(row, "name"),
                    ["description"] = gachas.Cell(row, "description"),
                    ["price"] = gachas.CellInt(row, "price"),
                    ["image_resource_name"] = gachas.Cell(row, "image_resource_name"),
                    ["url"] = gachas.Cell(row, "url"),
                    ["free_gacha"] = FreeDraw(gachas, row, player) ? 1 : 0,
                    ["start_time"] = start,
                    ["end_time"] = end,
                    ["gacha_order"] = gachas.CellInt(row, "gacha_order"),
                    ["effect_key"] = gachas.CellInt(row, "effect_key"),
                    ["gacha_scenario_count"] = gachas.CellInt(row, "gacha_scenario_count")
                });
            }
            JsonArray history = new JsonArray();
            foreach (GachaDrawRecord draw in player.GachaDraws)
            {
                history.Add(new JsonObject { ["id"] = draw.Id, ["m_jacket_material_id"] = draw.MJacketMaterialId });
            }
            return new JsonObject { ["gacha_list"] = list, ["player_gacha_history_list"] = history };
        }

        private static bool FreeDraw(CsvTable gachas, string[] row, PlayerRecord player)
        {
            int id = gachas.CellInt(row, "id");
            return gachas.CellInt(row, "free_gacha") == 1 && !player.GachaDraws.Exists(d => d.MGachaId == id && d.Free);
        }

        /// <summary>
        /// One draw: the free draw while unused, else price gacha medals (item type 9); refused when
        /// short. Gives the material of the gacha's first deck row that fits the current group (its
        /// character or any), the first the player lacks, else the first; with no odds. Each draw
        /// plays the next of the gacha's scenario episodes, the last one again once all are seen.
        /// </summary>
        private JsonObject GachaPay(int gachaId, PlayerRecord player)
        {
            CsvTable gachas = master.Get("m_gacha");
            string[] gacha = gachas.FindRow("id", gachaId.ToString());
            if (gacha == null)
            {
                return Refused();
            }
            List<int> characters = player.CurrentGroup.Characters.ConvertAll(c => c.MCharacterId);
            CsvTable deck = master.Get("m_gacha_deck");
            CsvTable details = master.Get("m_reward_detail");
            List<int> materials = new List<int>();
            foreach (string[] row in deck.Rows)
            {
                int only = deck.CellInt(row, "only_for_m_character_id");
                if (deck.CellInt(row, "m_gacha_id") != gachaId || (only != 0 && !characters.Contains(only)))
                {
                    continue;
                }
                foreach (string[] detail in details.Rows)
                {
                    if (details.Cell(detail, "m_reward_id") == deck.Cell(row, "m_reward_id") && details.CellInt(detail, "m_jacket_material_id") != 0)
                    {
                        materials.Add(details.CellInt(detail, "m_jacket_material_id"));
                    }
                }
            }
            CsvTable jacketMaterials = master.Get("m_jacket_material");
            materials.RemoveAll(m => jacketMaterials.FindRow("id", m.ToString()) == null);
            if (materials.Count == 0)
            {
                return Refused();
            }
            bool free = FreeDraw(gachas, gacha, player);
            if (!free && !player.SpendItem(9, MedalId(), 0, gachas.CellInt(gacha, "price")))
            {
                return Refused();
            }
            int materialId = materials.Find(m => !player.Items.Exists(i => i.MJacketMaterialId == m));
            bool isNew = materialId != 0;
            materialId = isNew ? materialId : materials[0];
            player.AddItem(players.NewId(), jacketMaterials.CellInt(jacketMaterials.FindRow("id", materialId.ToString()), "type"), 0, materialId, 1);
            player.GachaDraws.Add(new GachaDrawRecord { Id = players.NewId(), MGachaId = gachaId, MJacketMaterialId = materialId, Free = free });

            int count = gachas.CellInt(gacha, "gacha_scenario_count");
            int drawn = player.GachaDraws.FindAll(d => d.MGachaId == gachaId).Count;
            JsonObject apiInfo = new JsonObject
            {
                ["is_error"] = false,
                ["m_jacket_material_id"] = materialId,
                ["is_new"] = isNew ? 1 : 0,
                ["gacha_utage_file_name"] = count == 0 ? null : gachas.Cell(gacha, "utage_file_name") + "_" + Math.Min(drawn, count).ToString("000"),
                ["gacha_utage_file_path"] = count == 0 ? null : gachas.Cell(gacha, "utage_file_path"),
                ["gacha_scenario_type"] = gachas.CellInt(gacha, "gacha_scenario_type"),
                ["is_scenario_end"] = drawn >= count,
                ["bonus_utage_file_name"] = null,
                ["bonus_utage_file_path"] = null,
                ["bonus_scenario_type"] = 0
            };
            JsonObject updateInfo = GachaLists(player);
            updateInfo["player_item_list"] = Replies.Items(player);
            updateInfo["message_box_list"] = Replies.Presents(player);
            updateInfo["message_box_count"] = player.Presents.Count;
            return Replies.Envelope(master, apiInfo, updateInfo);
        }

        /// <summary>The m_item id of the gacha medal (type 9).</summary>
        private int MedalId()
        {
            CsvTable items = master.Get("m_item");
            string[] row = items.FindRow("type", "9");
            return row == null ? 0 : items.CellInt(row, "id");
        }

        /// <summary>Stores the band (1, 2 or 3); anything else is refused.</summary>
        private JsonObject Age(int ageRange, PlayerRecord player)
        {
            if (ageRange < 1 || ageRange > 3)
            {
                return Replies.Error(master, "invalid_age_range", "age_range must be 1, 2 or 3");
            }
            player.AgeRange = ageRange;
            return Replies.Envelope(master, new JsonObject { ["is_error"] = false }, new JsonObject { ["player"] = Replies.Player(player) });
        }

        /// <summary>
        /// Band 3 may always charge; bands 1 and 2 while this month's verified purchases plus the
        /// price stay within the band's monthly limit (m_parameter CHARGE_LIMIT_AGE_RANGE_n); no band, never.
        /// </summary>
        private bool CanCharge(PlayerRecord player, int price)
        {
            if (player.AgeRange == 3)
            {
                return true;
            }
            if (player.AgeRange != 1 && player.AgeRange != 2)
            {
                return false;
            }
            int month = Month(PlayerStore.Now());
            int total = 0;
            foreach (PurchaseRecord purchase in player.Purchases)
            {
                if (Month(purchase.CreatedAt) == month)
                {
                    total += purchase.JpyAmount;
                }
            }
            return price > 0 && total + price <= master.ParameterInt("CHARGE_LIMIT_AGE_RANGE_" + player.AgeRange, 0);
        }

        /// <summary>The calendar month (Japan time) of a time, as a number.</summary>
        private static int Month(int time)
        {
            DateTimeOffset at = DateTimeOffset.FromUnixTimeSeconds(time).ToOffset(TimeSpan.FromHours(9));
            return at.Year * 12 + at.Month;
        }

        /// <summary>
        /// A store receipt: signed_data is the base64 of the purchase's JSON (orderId, productId,
        /// originalJson, signature). Accepted (receipt_status 1, the android m_product's coin and free
        /// coin added) only when the signature is the store's for originalJson and its product is an
        /// android m_product; a receipt already verified is refused with receipt_status 3 (consume, add
        /// nothing); any other is refused with receipt_status 0.
        /// </summary>
        private JsonObject Verify(JsonObject body, PlayerRecord player)
        {
            string orderId = null;
            string productId = null;
            try
            {
                JsonNode purchase = JsonNode.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(Text(body, "signed_data") ?? string.Empty)));
                string originalJson = (string)purchase["originalJson"];
                string signature = Text(body, "signature");
                if (signature != null && signature == (string)purchase["signature"] && signature == StoreSignature(originalJson))
                {
                    JsonNode original = JsonNode.Parse(originalJson);
                    orderId = (string)original["orderId"];
                    productId = (string)original["productId"];
                }
            }
            catch (Exception e) when (e is FormatException || e is JsonException || e is InvalidOperationException || e is ArgumentNullException)
            {
            }
            CsvTable products = master.Get("m_product");
            string[] product = null;
            foreach (string[] row in products.Rows)
            {
                if (products.Cell(row, "product_id") == productId && products.Cell(row, "platform_name") == "android")
                {
                    product = row;
                    break;
                }
            }
            if (orderId == null || product == null)
            {
                return Receipt(Replies.Error(master, "invalid_receipt", "the receipt is not one the store signed"), 0);
            }
            if (!verifiedOrders.Add(orderId))
            {
                return Receipt(Replies.Error(master, "used_receipt", "the receipt was verified before"), 3);
            }
            int coin = products.CellInt(product, "coin");
            int freeCoin = products.CellInt(product, "free_coin");
            player.Coin += coin;
            player.FreeCoin += freeCoin;
            player.Purchases.Add(new PurchaseRecord { OrderId = orderId, JpyAmount = products.CellInt(product, "jpy_amount"), Coin = coin + freeCoin, CreatedAt = PlayerStore.Now() });
            JsonObject reply = Replies.Envelope(master, new JsonObject { ["is_error"] = false }, new JsonObject { ["player"] = Replies.Player(player) });
            return Receipt(reply, 1);
        }

        private static JsonObject Receipt(JsonObject reply, int status)
        {
            reply["API_INFO"]["receipt_status"] = status;
            return reply;
        }

        /// <summary>The signature the store gives a purchase's JSON (as the billing stand-in computes it).</summary>
        private static string StoreSignature(string originalJson)
        {
            using (SHA256 sha = SHA256.Create())
            {
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(StoreKey + originalJson)));
            }
        }

        /// <summary>
        /// num times an m_item_shop row, on sale now: its price times num from coin (free coin first,
        /// then coin) when spend_code is "coin", else from money; refused when short. Gives add_num
        /// times num of its m_item (a story ticket, item type 7, bought from the ticket shop, category 3,
        /// goes straight to the tickets) or of its material.
        /// </summary>
        private JsonObject BuyItem(int shopId, int num, PlayerRecord player)
        {
            CsvTable shop = master.Get("m_item_shop");
            string[] row = shop.FindRow("id", shopId.ToString());
            if (row == null || num <= 0 || !OnSale(shop.Cell(row, "start_at"), shop.Cell(row, "end_at")))
            {
                return Refused();
            }
            CsvTable items = master.Get("m_item");
            string[] item = items.FindRow("id", shop.Cell(row, "m_item_id"));
            CsvTable materials = master.Get("m_jacket_material");
            string[] material = materials.FindRow("id", shop.Cell(row, "m_jacket_material_id"));
            if (item == null && material == null)
            {
                return Refused();
            }
            int price = shop.CellInt(row, "price") * num;
            if (shop.Cell(row, "spend_code") == "coin")
            {
                if (player.Coin + player.FreeCoin < price)
                {
                    return Refused();
                }
                int fromFree = Math.Min(player.FreeCoin, price);
                player.FreeCoin -= fromFree;
                player.Coin -= price - fromFree;
            }
            else
            {
                if (player.Money < price)
                {
                    return Refused();
                }
                player.Money -= price;
            }
            int count = shop.CellInt(row, "add_num") * num;
            if (item == null)
            {
                player.AddItem(players.NewId(), materials.CellInt(material, "type"), 0, materials.CellInt(material, "id"), count);
            }
            else
            {
                player.AddItem(players.NewId(), items.CellInt(item, "type"), items.CellInt(item, "id"), 0, count);
                SyncTickets(player);
            }
            JsonObject updateInfo = new JsonObject { ["player"] = Replies.Player(player), ["player_item_list"] = Replies.Items(player) };
            return Replies.Envelope(master, new JsonObject { ["is_error"] = false }, updateInfo);
        }

        /// <summary>Whether now is within start_at..end_at (date texts; an empty one is no bound).</summary>
        private static bool OnSale(string startAt, string endAt)
        {
            DateTimeOffset now = DateTimeOffset.FromUnixTimeSeconds(PlayerStore.Now());
            DateTimeOffset bound;
            if (!string.IsNullOrEmpty(startAt) && DateTimeOffset.TryParse(startAt, out bound) && now < bound)
            {
                return false;
            }
            return string.IsNullOrEmpty(endAt) || !DateTimeOffset.TryParse(endAt, out bound) || now <= bound;
        }

        private JsonObject History(PlayerRecord player)
        {
            JsonArray list = new JsonArray();
            foreach (PurchaseRecord purchase in player.Purchases)
            {
                list.Add(new JsonObject { ["py_money"] = purchase.JpyAmount, ["coin"] = purchase.Coin, ["py_create_time"] = purchase.CreatedAt });
            }
            return Replies.Envelope(master, new JsonObject { ["is_error"] = false, ["player_purchase_info"] = list });
        }
    }
}
