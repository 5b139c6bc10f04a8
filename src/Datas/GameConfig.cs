/*
 * Holds game configuration: a coin amount that defaults to 100, and lists of skin, tail and weapon
 * entries. Each entry has an ID, price and type, plus HP for skins and ATK for weapons.
 */
using System.Collections.Generic;

namespace Datas
{
    public class GameConfig
    {
        public class GameSkinConfigInfo
        {
            public string NameChinese;

            /// <summary>
            /// Numeric fields start at -1 and keep that value until something assigns them.
            /// </summary>
            public int HP = -1;
            public int ID = -1;
            public int Price = -1;
            public int Type = -1;
        }

        public class GameTailConfigInfo
        {
            public int ID = -1;
            public int Price = -1;
            public int Type = -1;
        }

        public class GameWeaponConfigInfo
        {
            public int ATK = -1;
            public int ID = -1;
            public int Price = -1;
            public int Type = -1;
        }

        public int videoGameCoin = 100;
        public List<GameSkinConfigInfo> SkinConfig;

        public List<GameTailConfigInfo> TailConfig;

        public List<GameWeaponConfigInfo> WeaponConfig;
    }
}
