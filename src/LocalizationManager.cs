/*
 * Takes the device language in Awake, before base setup, and answers GetString by looking keys up
 * in languageConfig for that language.
 */
using UnityEngine;

public class LocalizationManager : MonoSingleton<LocalizationManager>
{
    public LanguageConfig languageConfig;
    public SystemLanguage language;


    public override void Awake()
    {
        language = Application.systemLanguage;
        base.Awake();
    }

    public string GetString(string key)
    {
        return languageConfig.GetString(key, language);
    }

    public void ChangeLanguage(SystemLanguage _language)
    {
    }




}
