/*
 * Holds the player's game state: per-theme level values, unlock flags for skins, tails and weapons
 * by id, buff values for attack, HP and offline, and a money count.
 */
using System.Collections.Generic;

namespace Datas
{
    public class GameData
    {
        public class GameLevelData
        {
            /// <summary>
            /// Each theme value starts at -1 until assigned, as do the buff fields.
            /// </summary>
            public int theme0 = -1;
            public int theme1 = -1;
            public int theme2 = -1;
            public int theme3 = -1;
        }

        public class GameSkinInfo
        {
            public int id;
            /// <summary>
            /// Unlock flags default to true, so a newly created entry counts as unlocked unless it
            /// is set otherwise.
            /// </summary>
            public bool unlock = true;
        }

        public class GameTailInfo
        {
            public int id;
            public bool unlock = true;
        }

        public class GameWeaponInfo
        {
            public int id;
            public bool unlock = true;
        }

        public class GameBuffData
        {
            public int atk = -1;
            public int hp = -1;
            public int offline = -1;
        }

        public GameLevelData LevelData;
        public List<GameSkinInfo> SkinData;

        public List<GameTailInfo> TailData;

        public List<GameWeaponInfo> WeaponData;
        public GameBuffData BuffData;

        public int money;
    }
}
