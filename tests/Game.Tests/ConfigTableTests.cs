/*
 * Loads eight config tables through TableImport.Load<T>, each named by its file name, and checks
 * row counts, ids against row positions, value ranges and chosen values of specific rows. The
 * level and enemy tables are compared line by line with the raw tab-separated file that ReadRows
 * reads under EngineHost.ResourcesPath, so those two tests follow the shipped data rather than
 * fixed numbers. In the enemy table, a line whose first cell is non-empty starts a new level, and
 * every line adds one enemy to the current level. The constructor resets the engine host before
 * each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SheetConfig;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each shipped table goes through the game's own import; the rows land in the fields that the
    /// config's callers read.
    /// </summary>
    public class ConfigTableTests
    {
        /// <summary>
        /// xUnit creates a fresh instance for each test, so EngineHost.Reset runs before every test
        /// and none of them sees engine state left behind by another.
        /// </summary>
        public ConfigTableTests()
        {
            EngineHost.Reset();
        }

        [Fact]
        public void SkinTableFillsHeroes()
        {
            SkinConfig config = TableImport.Load<SkinConfig>("SkinConfig");
            Assert.True(config.infos.Count >= 3);
            for (int i = 0; i < config.infos.Count; i++)
            {
                // An id must equal its row's position in infos, so ids start at 0 with no gaps or
                // repeats.
                Assert.Equal(i, config.infos[i].id);
                Assert.InRange(config.infos[i].type, 1, 3);
                Assert.InRange(config.infos[i].hp, 1, 4);
                Assert.False(string.IsNullOrEmpty(config.infos[i].nameEnglish));
                Assert.False(string.IsNullOrEmpty(config.infos[i].nameChinese));
            }
            // Row 1 is checked field by field, including the Chinese name, so the import must keep
            // the non-ASCII text intact.
            SkinInInfo signIn = config.GetInfo(1);
            Assert.Equal("Samurai", signIn.nameEnglish);
            Assert.Equal("武士", signIn.nameChinese);
            Assert.Equal(1, signIn.type);
            Assert.Equal(3, signIn.price);
            Assert.Equal(2, signIn.hp);
            // Row 2 costs 2000 where row 1 costs 3, so price is read per row and is not carried
            // over from one row to the next.
            Assert.Equal(2000, config.GetInfo(2).price);
        }

        [Fact]
        public void WeaponTableFillsTheSevenWeaponsPlayerControlTellsApart()
        {
            WeaponConfig config = TableImport.Load<WeaponConfig>("WeaponConfig");
            // Exactly seven rows: a table with an extra or a missing weapon fails here before any
            // per-row check runs.
            Assert.Equal(7, config.infos.Count);
            for (int i = 0; i < 7; i++)
            {
                Assert.Equal(i, config.infos[i].id);
                Assert.InRange(config.infos[i].type, 1, 3);
                Assert.True(config.infos[i].atk >= 1);
            }
            Assert.Equal(1, config.GetInfo(0).atk);
            Assert.Equal(1, config.GetInfo(1).type);
            Assert.Equal(5, config.GetInfo(1).price);
            Assert.Equal(2, config.GetInfo(6).type);
            Assert.Equal(6000, config.GetInfo(6).price);
            Assert.Equal(5, config.GetInfo(6).atk);
        }

        [Fact]
        public void TailTableFillsTrails()
        {
            TailConfig config = TableImport.Load<TailConfig>("TailConfig");
            Assert.Equal(4, config.infos.Count);
            // ConvertAll projects one field from every row, and array equality also checks order:
            // row 0 must be type 2 with price 0, and row 2 must be type 2 with price 1500.
            Assert.Equal(new[] { 2, 1, 2, 3 }, config.infos.ConvertAll(item => item.type).ToArray());
            Assert.Equal(new[] { 0, 2, 1500, 3 }, config.infos.ConvertAll(item => item.price).ToArray());
        }

        [Fact]
        public void SkillTableFillsSkillsZeroToSeven()
        {
            SkillConfig config = TableImport.Load<SkillConfig>("SkillConfig");
            Assert.Equal(8, config.infos.Count);
            // allNum totals every row's percent, and the test needs exactly 100 with each percent
            // above 0, so no skill has zero weight.
            int allNum = 0;
            for (int i = 0; i < 8; i++)
            {
                Assert.Equal(i, config.infos[i].id);
                Assert.True(config.infos[i].percent > 0);
                Assert.False(string.IsNullOrEmpty(config.infos[i].des));
                allNum += config.infos[i].percent;
            }
            Assert.Equal(100, allNum);
            Assert.Equal("Attack", config.GetInfo(0).englishName);
            Assert.Equal("力量", config.GetInfo(0).chineseName);
            Assert.Equal("Freeze", config.GetInfo(7).englishName);
        }

        [Fact]
        public void SkillDetailTableFillsGradeWeightsAndValues()
        {
            SkillDetailedConfig config = TableImport.Load<SkillDetailedConfig>("SkillDetailedConfig");
            Assert.Equal(8, config.infos.Count);
            for (int i = 0; i < 8; i++)
            {
                SkillDetailedInfo info = config.infos[i];
                Assert.Equal(i, info.id);
                // Every grade weight in percentList needs a matching value in skillList, so both
                // lists are read from the row with the same length.
                Assert.Equal(info.percentList.Count, info.skillList.Count);
            }
            // StopItem reads four grade bounds from the first row.
            Assert.Equal(new List<int> { 50, 30, 15, 5 }, config.infos[0].percentList);
            // List equality compares the elements in order, so swapping two grades fails even when
            // the sums match.
            Assert.Equal(new List<float> { 10, 20, 30, 50 }, config.infos[0].skillList);
            // Skill_4 has one grade; Skill_5 to Skill_7 have three (ChooseItem shifts their card by one).
            Assert.Single(config.infos[4].skillList);
            for (int i = 5; i <= 7; i++)
            {
                Assert.Equal(3, config.infos[i].percentList.Count);
            }
            Assert.Equal(new List<float> { 1, 2, 3 }, config.infos[7].skillList);
        }

        [Fact]
        public void SignInTableFillsSevenDays()
        {
            SignInConfig config = TableImport.Load<SignInConfig>("SignInConfig");
            Assert.Equal(7, config.infos.Count);
            for (int i = 0; i < 7; i++)
            {
                Assert.Equal(i, config.infos[i].id);
                // The names are built from the 1-based day: i = 0 expects "第1天" and "Day 1", and i
                // = 6 expects "第7天" and "Day 7".
                Assert.Equal("第" + (i + 1) + "天", config.infos[i].dayChinese);
                Assert.Equal("Day " + (i + 1), config.infos[i].dayEnglish);
            }
            // Day 1 is row 0: type 0 with an amount of 100.
            Assert.Equal(0, config.GetInfo(0).type);
            Assert.Equal(100, config.GetInfo(0).num);
            // Day 2 gives trail 1, day 3 hero 1, day 5 weapon 1.
            Assert.Equal(2, config.GetInfo(1).type);
            Assert.Equal(1, config.GetInfo(1).num);
            Assert.Equal(1, config.GetInfo(2).type);
            Assert.Equal(3, config.GetInfo(4).type);
        }

        [Fact]
        public void LevelInfoTableFillsOneRowPerLine()
        {
            LevelInfoConfig config = TableImport.Load<LevelInfoConfig>("LevelInfoConfig");
            // The import must give one entry per non-empty data line of the file, in the same
            // order.
            List<string[]> rows = ReadRows("LevelInfoConfig");
            Assert.Equal(rows.Count, config.infos.Count);
            for (int i = 0; i < rows.Count; i++)
            {
                // Column 0 is compared as text; columns 1 and 2 are parsed as integers and must
                // match allTime and steps.
                Assert.Equal(rows[i][0], config.infos[i].id);
                Assert.Equal(int.Parse(rows[i][1]), config.infos[i].allTime);
                Assert.Equal(int.Parse(rows[i][2]), config.infos[i].steps);
            }
        }

        [Fact]
        public void EnemyPropTableGroupsEnemiesByLevel()
        {
            EnemyPropConfig config = TableImport.Load<EnemyPropConfig>("EnemyPropConfig");
            List<string[]> rows = ReadRows("EnemyPropConfig");
            // levels counts the lines that start a level and doubles as the index of the next
            // expected info; enemies counts every data line.
            int levels = 0;
            int enemies = 0;
            foreach (string[] row in rows)
            {
                // Split keeps empty cells, so a line that continues the previous level has "" in
                // column 0. Only a starting line gets the level-wide fields checked: lv,
                // groundTpye, groundColor and allTime, and its own columns 1 and 8 must match the
                // level's first enemy.
                if (row[0] != "")
                {
                    EnemyPropInfo info = config.infos[levels];
                    Assert.Equal(row[0], info.lv);
                    Assert.Equal(int.Parse(row[9]), info.groundTpye);
                    Assert.Equal(int.Parse(row[10]), info.groundColor);
                    Assert.Equal(int.Parse(row[16]), info.allTime);
                    Assert.Equal(int.Parse(row[1]), info.nemyPropItemList[0].enemyID);
                    Assert.Equal(float.Parse(row[8]), info.nemyPropItemList[0].vision_range);
                    levels++;
                }
                enemies++;
            }
            // One info per starting line, and the enemy lists of all levels together hold one item
            // per data line, so each line yields exactly one enemy.
            Assert.Equal(levels, config.infos.Count);
            Assert.Equal(enemies, config.infos.Sum(info => info.nemyPropItemList.Count));
        }

        /// <summary>
        /// The table's data lines, read straight from the file, to compare the import with.
        /// </summary>
        static List<string[]> ReadRows(string name)
        {
            // The file is Tables/<name>.txt under EngineHost.ResourcesPath.
            string[] lines = File.ReadAllLines(Path.Combine(EngineHost.ResourcesPath, "Tables", name + ".txt"));
            List<string[]> rows = new List<string[]>();
            // Starting at 1 skips the header line.
            for (int i = 1; i < lines.Length; i++)
            {
                // Blank lines, such as a trailing empty line, are dropped, so they count neither
                // as rows nor as enemies.
                if (lines[i] != "")
                {
                    rows.Add(lines[i].Split('\t'));
                }
            }
            return rows;
        }
    }
}
