/*
 * A UI Text that subscribes RefreshText to the language-change event while enabled, unsubscribes
 * when disabled, and keeps the key passed to SetText.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
///     多语言文本
/// </summary>
public class LocalizationText : Text
{
    private string keyStr;

    protected override void OnEnable()
    {
        //基础文本自动绑定多语言
        if (MonoSingleton<EventManager>.instance != null)
        {
            // Pairs with the DelEvent in OnDisable; without that removal, a disabled text would
            // keep a handler in the shared manager.
            MonoSingleton<EventManager>.instance.AddEvent(EventKey.EventLanguageChange, RefreshText);
            RefreshText();
        }

        base.OnEnable();
    }

    protected override void OnDisable()
    {
     
        if (MonoSingleton<EventManager>.instance != null)
        {
            MonoSingleton<EventManager>.instance.DelEvent(EventKey.EventLanguageChange, RefreshText);
        }

        base.OnDisable();
    }

    protected void RefreshText()
    {
    }

    public void SetText(string str)
    {
        keyStr = str;
        RefreshText();
    }
}
