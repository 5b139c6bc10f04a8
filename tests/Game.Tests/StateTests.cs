/*
 * Covers three pieces of app state. AppData is saved to AppData.json in the persistent data path
 * and loaded back. UIManager shows a child dialog with its parameter and then hides it.
 * DatasInfo.TimeInfo moves the sign-in day forward. Each test resets EngineHost first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StateTests
    {
        /// <summary>
        /// Exposes the protected _param so the test can see what ShowDlg handed over.
        /// </summary>
        private class ProbeDlg : BaseDlg
        {
            public object Param => _param;
        }

        [Fact]
        public void SavedStateLoadsBackEqual()
        {
            EngineHost.Reset();
            // A fresh temp folder keeps each run's AppData.json apart from other runs.
            EngineHost.PersistentDataPath = Directory.CreateTempSubdirectory().FullName;
            new GameObject("ResourceManager").AddComponent<ResourceManager>();
            new GameObject("ZenroTroSDK").AddComponent<ZenroTroSDK>();
            AppData.LoadData();
            // Loading with no saved file gives teaching 1.
            Assert.Equal(1, AppData.instance.teaching);

            AppData.instance.atkLv = 3;
            AppData.instance.weaponId = 2;
            AppData.instance.isMusicOn = false;
            AppData.instance.moneyNum = 12.5;
            AppData.instance.switchTime = 90;
            AppData.instance.languageType = Enums.LanguageType.English;
            AppData.instance.dayHaveOk[2] = true;
            AppData.instance.userConfig.headAvatar = "3";
            AppData.instance.SaveData();
            string saved = File.ReadAllText(Path.Combine(EngineHost.PersistentDataPath, "AppData.json"));

            AppData.LoadData();
            Assert.Equal(3, AppData.instance.atkLv);
            Assert.Equal(Enums.LanguageType.English, AppData.instance.languageType);
            AppData.instance.SaveData();
            // Reloading and saving again gives the same text, so every changed field survives the
            // round trip, not only the two asserted.
            Assert.Equal(saved, File.ReadAllText(Path.Combine(EngineHost.PersistentDataPath, "AppData.json")));
        }

        [Fact]
        public void DialogGetsItsParameterAndHides()
        {
            EngineHost.Reset();
            GameObject root = new GameObject("UIManager");
            GameObject dlgObj = new GameObject("ProbeDlg");
            dlgObj.transform.SetParent(root.transform);
            dlgObj.SetActive(false);
            // The dialog is a child of the root and starts inactive before UIManager is added.
            // ShowDlg is what activates it.
            ProbeDlg dlg = dlgObj.AddComponent<ProbeDlg>();
            root.AddComponent<UIManager>();

            Dictionary<string, object> param = new Dictionary<string, object> { { "_text", "hi" } };
            UIManager.instance.ShowDlg<ProbeDlg>(param);
            Assert.True(dlgObj.activeSelf);
            // The dialog holds the very dictionary passed in, not a copy.
            Assert.Same(param, dlg.Param);

            UIManager.instance.HideDlg<ProbeDlg>(false);
            Assert.False(dlgObj.activeSelf);
        }

        [Fact]
        public void SignInDayRollsOver()
        {
            EngineHost.Reset();
            DatasInfo info = new GameObject("DatasInfo").AddComponent<DatasInfo>();
            // A new AppData is set as the instance so TimeInfo works on known defaults.
            AppData data = AppData.instance = new AppData();

            info.TimeInfo(false);
            Assert.Equal(0, data.yesDay);
            data.dayHaveOk[0] = true;
            info.TimeInfo(false);
            // With today's date, marking day 0 done leaves yesDay at 0.
            Assert.Equal(0, data.yesDay);

            // A sign-in date one day back moves yesDay from 0 to 1 and clears that day's flag.
            data.signInDate = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            info.TimeInfo(false);
            Assert.Equal(1, data.yesDay);
            Assert.False(data.dayHaveOk[1]);

            // When day 6 is done, maxBool is set, yesDayAll goes to 1 and day 6's flag is cleared,
            // while yesDay stays 6.
            data.yesDay = 6;
            data.dayHaveOk[6] = true;
            info.TimeInfo(true);
            Assert.True(data.maxBool);
            Assert.Equal(6, data.yesDay);
            Assert.Equal(1, data.yesDayAll);
            Assert.False(data.dayHaveOk[6]);
        }
    }
}
