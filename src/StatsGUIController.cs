/*
 * Refreshes the HUD each frame from the player's state: money with daily income, the day counter,
 * and the energy, food and mood bars. Money and day text are rebuilt only when their values differ
 * from the cached ones. The bars ease toward their targets, and their labels show the eased value.
 */
using UnityEngine;
using System.Globalization;
using Life;

public class StatsGUIController : MonoBehaviour 
{
	[SerializeField]
	public UISlider energySlider;
	[SerializeField]
	public UILabel energyLabel;
	[SerializeField]
	public UISlider moodSlider;
	[SerializeField]
	public UILabel moodLabel;
	[SerializeField]
	public UISlider foodSlider;
	[SerializeField]
	public UILabel foodLabel;
	[SerializeField]
	public UILabel moneyLabel;
	[SerializeField]
	public UILabel turnLabel;

	/// <summary>
	/// The caches start at zero, so when money and income are both zero the first Update leaves the
	/// money label's existing text unchanged.
	/// </summary>
	private float prevMoney;
	private float prevDayincome;
	private int prevDay;
	
    void Start() 
	{
    	Update ();
    }
    
    void Update () 
	{
		PlayerState ps = Player.Instance.State;

		if(prevMoney != ps.Money || prevDayincome != ps.DayIncome)
		{
			string text;

			text = ps.Money.ToString("$#,0.#;-$#,0.#", CultureInfo.InvariantCulture);
	    	prevMoney = ps.Money;
	    	prevDayincome = ps.DayIncome;
	    	if(ps.DayIncome != 0)
	    		text += " (" + ps.DayIncome.ToString("+$#,#.#;-$#,#.#", CultureInfo.InvariantCulture)  + "\\" + Life.LanguageManager.GetString("day") + ")";

			if(moneyLabel.text != text)
	    		moneyLabel.text = text;
		}

		if(prevDay != ps.Day)
		{
			string text;

			prevDay = ps.Day;
			text = LanguageManager.GetString("Day") + ": " + ps.Day;
			
			if(turnLabel.text != text)
	    		turnLabel.text = text;
		}

		// Each frame a bar covers 3 × deltaTime of the gap to current/max, about 5% at 60 fps; the
		// label number is that eased value times the max.
		energySlider.value = Mathf.Lerp(energySlider.value, ps.Energy/ps.MaxEnergy, Time.deltaTime*3);
	    energyLabel.text = Life.LanguageManager.GetString("Energy").ToUpper() +
	    	" (" + string.Format("{0:F0}", (energySlider.value * ps.MaxEnergy)) + 
			" \\ " + ps.MaxEnergy.ToString("#;-#")  + ")";
		
		foodSlider.value = Mathf.Lerp(foodSlider.value, ps.Food/ps.MaxFood, Time.deltaTime*3);       
	    foodLabel.text = Life.LanguageManager.GetString("Food").ToUpper() +
	    	" (" + string.Format("{0:F0}", (foodSlider.value * ps.MaxFood)) + 
			" \\ " + ps.MaxFood.ToString("#;-#") + ")";
		
		moodSlider.value = Mathf.Lerp(moodSlider.value, ps.Mood/ps.MaxMood, Time.deltaTime*3);  
	    moodLabel.text = Life.LanguageManager.GetString("Mood").ToUpper() +
	    	" (" + string.Format("{0:F0}", (moodSlider.value * ps.MaxMood)) + 
			" \\ " + ps.MaxMood.ToString("#;-#") + ")";    
    }
}
