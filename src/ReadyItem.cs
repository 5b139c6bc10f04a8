/*
 * Fills one row of a pre-level summary. The row shows an icon picked from ReadyDlg.iconSprite by
 * the enemy id, a mobile or immobile label in the current language, and a count shown as "x"
 * followed by the number.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReadyItem : MonoBehaviour
{
	public void Init(int _index, int _num)
	{
		// _index is treated as an Enums.AiEnemyId value and also as an index into
		// ReadyDlg.iconSprite.
		this.index = _index;
		this.icon.sprite = ReadyDlg.instance.iconSprite[this.index];
		if (AppData.instance.languageType == Enums.LanguageType.Chinese)
		{
			// Only banzi and XiangZi are labelled immobile; every other id is labelled mobile. The
			// same rule applies in both languages.
			if (this.index == (int)Enums.AiEnemyId.banzi || this.index == (int)Enums.AiEnemyId.XiangZi)
			{
				this.des.text = "固定的";
			}
			else
			{
				this.des.text = "移动的";
			}
		}
		else if (this.index == (int)Enums.AiEnemyId.banzi || this.index == (int)Enums.AiEnemyId.XiangZi)
		{
			this.des.text = "Immobile";
		}
		else
		{
			this.des.text = "Mobile";
		}
		this.num.text = "x" + _num.ToString();
	}

	private void Update()
	{
	}

	private int index;

	[Header("icon图标")]
	public Image icon;

	[Header("描述")]
	public Text des;

	[Header("数量")]
	public Text num;
}
