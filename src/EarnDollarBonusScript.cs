/*
 * Gathers rapid dollar clicks into a combo. Each GiveDollar call adds a dollar, raises the
 * multiplier and refills the countdown. While the countdown runs, Update grows, tints and fades
 * the label. Once it expires, Update pays totalDollars times multiplier into the player's money
 * and resets the combo.
 */
using UnityEngine;
using Life;
using System.Globalization;

public class EarnDollarBonusScript : MonoBehaviourSingleton<EarnDollarBonusScript> {

	private const float defaultMaxCountdown = 1.5f;
	public UILabel dollarLabel;

	private float maxCountdown = defaultMaxCountdown;
	private float countdown = 0;
	private float multiplier = 1;
	private int totalDollars = 0;
	private int clicksPerSecond = 0;
	private float secondCounter = 0;
	private Color colorBegin;

	void Start() {
		colorBegin = dollarLabel.color;
		dollarLabel.color = new Color(colorBegin.r, colorBegin.g, colorBegin.b, 0);
	}

	void Update() {
        
		secondCounter+=Time.deltaTime;
		if (secondCounter>=1) {
				clicksPerSecond = 0;
				secondCounter = 0;
		}

        
		
		if (this.dollarLabel.color.a == 0) {
			this.dollarLabel.gameObject.SetActive(false);
		}
		else if (countdown <= 0) {

			// Lerp clamps its factor at 1, so at 60 frames per second (200 or 1000 times about
			// 0.017) the scale and alpha drop to zero in one frame.
			this.dollarLabel.transform.localScale = Vector3.Lerp(this.dollarLabel.transform.localScale, Vector3.zero, Time.deltaTime*200);
			float newA = Mathf.Lerp(this.dollarLabel.color.a, 0, Time.deltaTime*1000);
			this.dollarLabel.color = new Color(colorBegin.r, colorBegin.g, colorBegin.b, newA);
		}

		if (countdown<=0 && this.dollarLabel.gameObject.activeSelf) {
	
			// Pays while the label is still active. The totals are reset here, so a repeat frame
			// before the label deactivates pays 0.
			Life.Player.ChangeMoney(totalDollars*multiplier);

			totalDollars = 0;
			multiplier = 1;
			
			maxCountdown = defaultMaxCountdown;

		} else if (countdown>0) {
			countdown -= Time.deltaTime;

			// The scale target is 1 plus totalDollars/40, shrinking with the time left, so 20
			// dollars at a full countdown aims at 1.5.
			this.dollarLabel.transform.localScale = Vector3.Lerp(this.dollarLabel.transform.localScale, Vector3.one + (Vector3.one*(totalDollars/40f))*(countdown/maxCountdown), Time.deltaTime*50 * maxCountdown/countdown);
			float newA = Mathf.Lerp(this.dollarLabel.color.a, 0.8f * (countdown/maxCountdown), Time.deltaTime*10 * maxCountdown/countdown);
			this.dollarLabel.color = new Color(colorBegin.r+(multiplier/3), colorBegin.g, colorBegin.b - multiplier/5, newA);

			if(!this.dollarLabel.gameObject.activeSelf)
				this.dollarLabel.gameObject.SetActive(true);
		}
	}

	public void GiveDollar() {
		// Each click shortens the window by 0.005 divided by multiplier squared, so at multiplier
		// 1 it drops from 1.5 to 1.495. The countdown itself is only ever raised here.
		maxCountdown -= 0.005f/(multiplier*multiplier);

		if (countdown < maxCountdown) {
			countdown = maxCountdown;
		}

		totalDollars ++;
		clicksPerSecond ++;
		// The first click in a second at multiplier 1 adds about 1/(6.24×400.34) ≈ 0.0004, and
		// later clicks in the same second add more.
		multiplier += clicksPerSecond/6.24f/(multiplier*400.34f);

        dollarLabel.text = totalDollars.ToString("+$#;-$#", CultureInfo.InvariantCulture);
        // The multiplier line appears from 1.01 upward, and 1.25 shows as "x1.25".
        if (multiplier >= 1.01f)
        {
			dollarLabel.text += "\n" + multiplier.ToString("x#.##;-x#.##", CultureInfo.InvariantCulture);
		}
	}
}
