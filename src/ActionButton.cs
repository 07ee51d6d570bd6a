/*
 * Runs one in-game action button: it shows how much money the action adds or costs, tints text,
 * description and background between normal and disabled colors, and on click runs the bound
 * Life.Action and advances the game turn. The disabled flag is shared by Disable, which tweens
 * colors back to normal, and Update, which tweens them to the disabled colors every frame. A child
 * sprite named "Mark" flags the action as new: markedNewItems records that a mark was requested,
 * and markSeen records that its blink played while the button was active.
 */
using System;
using System.Globalization;
using Life;
using UnityEngine;

public class ActionButton : MonoBehaviour
{
	public GoogleAnalyticsV3 googleAnalytics;

	public Color MoneyAboveZero = Color.green;
	public Color MoneyBelowZero = Color.red;
	public Color TextNormalColor = Color.white;
	public Color TextDisabledColor = Color.white;
	public Color DescriptionNormalColor = Color.white;
	public Color DescriptionDisabledColor = Color.white;
	public Color BackgroundNormalColor = Color.white;
	public Color BackgroundDisabledColor = Color.white;

	public Life.Action action;
	private bool disabled; // Идея в том, что тут хранится именно оригинал, т.е. кнопка нажимаема, если и действие активно
	public UILabel money;
	/// <summary>
	/// Holds the value given to SetMoney; its sign picks the green or red tint in Update, and zero
	/// suppresses the tint.
	/// </summary>
	private float moneyRequire;
	public UILabel Text;
	public UILabel Description;
	public UISprite Background;
	public GameObject newMarkPrefab;
	private bool markedNewItems;
	private bool markSeen = false;

	public void Start() {
		googleAnalytics = GameObject.Find("GAv3").GetComponent<GoogleAnalyticsV3>();
	}
	// Установить, сколько денег кнопка возьмёт / вернёт при выполнении, рядом с ней будет показываться
	public void SetMoney(float val)
	{
		// Without a money label the value is not stored at all.
		if (money)
		{
			moneyRequire = val;
			// Positive and negative values use separate format sections, e.g. 1500 gives "+$1,500"
			// and -2.5 gives "-$2.5".
			money.text = val.ToString("+$#,#.#;-$#,#.#", CultureInfo.InvariantCulture);
			// Zero would print just "+$", because the # placeholders show no digits, so the text
			// is cleared.
			if (val == 0) money.text = string.Empty;
		}
	}

	// Установить текст на кнопку
	public void SetText(string text)
	{
		var label = transform.FindChild("Text").GetComponent<UILabel>();
		label.text = text;
	}

	// Отключить кнопку
	public void Disable(bool disable = true)
	{
		disabled = disable;
		var u = GetComponent<UIButton>();
		// Turning off UIButton stops NGUI's hover and press visuals, while OnClick checks the
		// disabled flag itself.
		if (u) u.enabled = !disable;

		// Only re-enabling starts tweens here; the disabled colors come from Update. After a pause
		// ends, the colors return to normal only when Disable(false) is called.
		if (disable == false)
		{
			if (Text.color != TextNormalColor) TweenColor.Begin(Text.gameObject, 0.2f, TextNormalColor);
			if (Description.color != DescriptionNormalColor) TweenColor.Begin(Description.gameObject, 0.2f, DescriptionNormalColor);
			if (Background.color != BackgroundNormalColor) TweenColor.Begin(Background.gameObject, 0.2f, BackgroundNormalColor);
		}
		

	}

	// Обработчик того, что кликнули по кнопке
	private void OnClick()
	{
		// Clicks do nothing while the game is paused.
		if (GameController.Instance.Paused()) return;
		if (action != null && !disabled)
		{
			if (googleAnalytics) googleAnalytics.LogEvent(new EventHitBuilder()
				.SetEventCategory("Action")
				.SetEventAction(action.ID));
			// Each accepted click is logged with the action's ID, then runs the action and
			// advances the game by one turn.
			action.OnDo();
			
			GameController.Instance.OnTurn();

		}
	}

	// Тупо выводим кружочек и пишем +9999 или -9999, если в переменной есть именно такое значение
	// Меняем цвет букв в соответствии с состоянием кнопки (задисейблена или нет, чекается при помощи TweenColor)
	private void Update()
	{
		if (disabled || GameController.Instance.Paused())
		{
			if (Text.color != TextDisabledColor) TweenColor.Begin(Text.gameObject, 0.2f, TextDisabledColor);
			if (Description.color != DescriptionDisabledColor) TweenColor.Begin(Description.gameObject, 0.2f, DescriptionDisabledColor);
			if (Background.color != BackgroundDisabledColor) TweenColor.Begin(Background.gameObject, 0.2f, BackgroundDisabledColor);
		}

		if (money && moneyRequire != 0)
		{
			Color color;
			if (moneyRequire > 0)
			{
				// Alpha is 0.5 when enabled and 0.15 when disabled; pausing alone does not change
				// it.
				color = new Color(MoneyAboveZero.r, MoneyAboveZero.g, MoneyAboveZero.b, disabled ? 0.15f : 0.5f);
			}
			else
			{
				color = new Color(MoneyBelowZero.r, MoneyBelowZero.g, MoneyBelowZero.b, disabled ? 0.15f : 0.5f);
			}

			if (money.color != color) money.color = color;
		}
	}

    public void OnEnable() {
		// A mark added while the button was inactive has not blinked yet, so it blinks the first
		// time the button becomes active.
		if (markedNewItems && !markSeen) {
            markSeen = true;
            var marks = GetComponentsInChildren<UISprite>(true);
            foreach (UISprite u in marks) {
                if (u.name == "Mark") {
                    // The blink is queued only if nothing is playing, so a running blink is not
                    // restarted.
                    if (!u.GetComponent<Animation>().isPlaying)
                        u.GetComponent<Animation>().PlayQueued("NewActionMarkBlink", QueueMode.PlayNow);
                    break;
                }
            }
        }
    }
    private void OnDisable() {
        // Once a mark has been seen, hiding the button clears it, so each mark lasts one visible
        // period.
        if (markedNewItems && markSeen) {
            RemoveMarkNew();
        }
    }
    public void MarkNew() {
        // Repeated calls while already marked do nothing; an existing "Mark" child is reused by
        // stopping its fadeout and replaying the blink.
        if (!markedNewItems) {
			markedNewItems = true;
            var marks = GetComponentsInChildren<UISprite>(true);
			// Если метка уже есть, просто перезапускаем анимацию
			foreach (UISprite u in marks)
			{
				if (u.name == "Mark")
				{
                    u.GetComponent<Animation>().Stop("NewActionMarkFadeout");
                    u.GetComponent<Animation>().Play("NewActionMarkBlink");
					return;
				}
			}
			
			// Если метки нет, создаём её и запускаем анимацию мигания
			var go = NGUITools.AddChild(gameObject, newMarkPrefab);
			go.name = "Mark";
			// When the button is inactive, no animation starts and markSeen stays false, leaving
			// the blink to OnEnable.
			if (go.activeInHierarchy) {
                go.GetComponent<Animation>().PlayQueued("NewActionMarkBlink", QueueMode.PlayNow);
                markSeen = true;
            }
			
			// Ставим крепления и обновляем их, чтобы метка отображалась в правом верхнем углу кнопки
            var img = go.GetComponent<UISprite>();
			// Left and right anchors share relative 0 with offsets -12 and -4, giving the mark a
			// width of 8; its top sits 12 below the button's top.
			img.leftAnchor.Set(transform, 0, -12);
			img.rightAnchor.Set(transform, 0, -4);
			img.topAnchor.Set(transform, 1, -12);
			img.updateAnchors = UIRect.AnchorUpdate.OnUpdate;
			img.ResetAndUpdateAnchors();
        }
    }

	public void RemoveMarkNew()
	{
		if (markedNewItems)
		{
            var marks = GetComponentsInChildren<UISprite>(true);
            foreach (UISprite u in marks) {
                if (u.name == "Mark") {
                    // The mark is hidden by zero alpha rather than destroyed, so MarkNew can reuse
                    // it later.
                    u.GetComponent<Animation>().Stop();
                    u.color = new Color(u.color.r, u.color.g, u.color.b, 0);
                    break;
                }
            }
            markSeen = false;
			markedNewItems = false;
		}
	}
}
