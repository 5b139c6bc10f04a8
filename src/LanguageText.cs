/*
 * Marks an object with an Enums.TextKey chosen in the Inspector; it holds no logic.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;

public class LanguageText : MonoBehaviour
{
[Header("文本key对应表里面的key")]
public Enums.TextKey textKey;
}
