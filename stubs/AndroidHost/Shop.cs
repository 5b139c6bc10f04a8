// Stand-in for the host app's shop configuration: heroes, weapons and trails with their prices, read from the game's config tables (the host sells what the game's tables list).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace AndroidHost
{
    internal class ShopItem
    {
        public int kind;
        public int id;
        // 1: sign-in day, 2: coins, 3: videos; price is that day, coin count or video count.
        public int type;
        public int price;
        public int hp;
        public int atk;
        public string nameChinese;
    }

    internal static class Shop
    {
        public const int TypeSignIn = 1;
        public const int TypeCoins = 2;
        public const int TypeVideos = 3;

        public const string Heroes = "SkinConfig";
        public const string Weapons = "WeaponConfig";
        public const string Tails = "TailConfig";

        public static List<ShopItem> Items()
        {
            List<ShopItem> items = Read(Heroes);
            items.AddRange(Read(Weapons));
            items.AddRange(Read(Tails));
            return items;
        }

        public static ShopItem Find(int kind, int id)
        {
            return Items().Find(item => item.kind == kind && item.id == id);
        }

        // Columns as the game's SkinConfig, WeaponConfig and TailConfig read them.
        public static List<ShopItem> Read(string table)
        {
            List<ShopItem> items = new List<ShopItem>();
            string path = Path.Combine(EngineHost.ResourcesPath, "Tables", table + ".txt");
            if (!File.Exists(path))
            {
                return items;
            }
            string[] lines = File.ReadAllLines(path);
            for (int i = 1; i < lines.Length; i++)
            {
                if (lines[i].Trim().Length == 0)
                {
                    continue;
                }
                string[] cells = lines[i].Split('\t');
                ShopItem item = new ShopItem { id = Int(cells[0]) };
                switch (table)
                {
                    case Heroes:
                        item.kind = HostProfile.KindHero;
                        item.nameChinese = cells[2];
                        item.type = Int(cells[3]);
                        item.price = Int(cells[4]);
                        item.hp = Int(cells[5]);
                        break;
                    case Weapons:
                        item.kind = HostProfile.KindWeapon;
                        item.type = Int(cells[1]);
                        item.price = Int(cells[2]);
                        item.atk = Int(cells[3]);
                        break;
                    default:
                        item.kind = HostProfile.KindTail;
                        item.type = Int(cells[1]);
                        item.price = Int(cells[2]);
                        break;
                }
                items.Add(item);
            }
            return items;
        }

        // Datas.GameConfig
        public static string GameConfigJson()
        {
            List<Dictionary<string, object>> skins = new List<Dictionary<string, object>>();
            foreach (ShopItem item in Read(Heroes))
            {
                skins.Add(new Dictionary<string, object> { { "NameChinese", item.nameChinese }, { "HP", item.hp }, { "ID", item.id }, { "Price", item.price }, { "Type", item.type } });
            }
            List<Dictionary<string, object>> tails = new List<Dictionary<string, object>>();
            foreach (ShopItem item in Read(Tails))
            {
                tails.Add(new Dictionary<string, object> { { "ID", item.id }, { "Price", item.price }, { "Type", item.type } });
            }
            List<Dictionary<string, object>> weapons = new List<Dictionary<string, object>>();
            foreach (ShopItem item in Read(Weapons))
            {
                weapons.Add(new Dictionary<string, object> { { "ATK", item.atk }, { "ID", item.id }, { "Price", item.price }, { "Type", item.type } });
            }
            return JsonSerializer.Serialize(new Dictionary<string, object>
            {
                { "videoGameCoin", HostProfile.VideoGameCoin },
                { "SkinConfig", skins },
                { "TailConfig", tails },
                { "WeaponConfig", weapons }
            }, Host.Json);
        }

        private static int Int(string cell)
        {
            return int.Parse(cell.Trim(), CultureInfo.InvariantCulture);
        }
    }
}
