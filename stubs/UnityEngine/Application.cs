// Stand-in for Unity's Application, RuntimePlatform and SystemLanguage: data paths and language from EngineHost; the platform is Android, as the host is; Quit sets EngineHost.QuitRequested.
using System.Globalization;

namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath => EngineHost.PersistentDataPath;
        public static string streamingAssetsPath => EngineHost.StreamingAssetsPath;
        public static int targetFrameRate { get; set; } = -1;
        public static SystemLanguage systemLanguage => EngineHost.SystemLanguage;
        public static RuntimePlatform platform => RuntimePlatform.Android;

        public static void Quit() => EngineHost.QuitRequested = true;
    }

    public static partial class EngineHost
    {
        public static SystemLanguage SystemLanguage = LanguageOf(CultureInfo.CurrentUICulture);

        // As a device reports it: the culture's language, English when no culture is set.
        static SystemLanguage LanguageOf(CultureInfo c)
        {
            if (c.TwoLetterISOLanguageName == "iv") return SystemLanguage.English;
            if (c.TwoLetterISOLanguageName == "zh")
                return c.Name.Contains("Hant") || c.Name.EndsWith("TW") || c.Name.EndsWith("HK") || c.Name.EndsWith("MO") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
            string english = (c.IsNeutralCulture ? c : c.Parent).EnglishName.Replace(" ", "");
            return System.Enum.TryParse(english, out SystemLanguage l) ? l : SystemLanguage.Unknown;
        }
    }

    /// <summary>
    /// Unity defines many more platforms; only these two exist here, with the same numbers that
    /// Unity gives them.
    /// </summary>
    public enum RuntimePlatform
    {
        IPhonePlayer = 8, Android = 11
    }

    public enum SystemLanguage
    {
        Afrikaans = 0, Arabic = 1, Basque = 2, Belarusian = 3, Bulgarian = 4, Catalan = 5, Chinese = 6, Czech = 7,
        Danish = 8, Dutch = 9, English = 10, Estonian = 11, Faroese = 12, Finnish = 13, French = 14, German = 15,
        Greek = 16, Hebrew = 17, Hungarian = 18, Icelandic = 19, Indonesian = 20, Italian = 21, Japanese = 22,
        Korean = 23, Latvian = 24, Lithuanian = 25, Norwegian = 26, Polish = 27, Portuguese = 28, Romanian = 29,
        Russian = 30, SerboCroatian = 31, Slovak = 32, Slovenian = 33, Spanish = 34, Swedish = 35, Thai = 36,
        Turkish = 37, Ukrainian = 38, Vietnamese = 39, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42
    }
}
