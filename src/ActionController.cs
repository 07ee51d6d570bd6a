/*
 * Builds one button per action at startup, places each in the grid for its category, and keeps it
 * hidden, shown or disabled on every refresh according to the checked actions. UpdateActions finds
 * a button's action through the button's object name, repositions the grid when something changed,
 * and switches the view between the normal panels and the lose panel. OnTurn and ActionGrid's
 * OnEnable both run that refresh for all four grids. After the first refresh in Start, a button
 * that newly appears is marked new, and so is its category tab.
 */
using UnityEngine;
using System.Collections.Generic;
using Life;

public class ActionController : MonoBehaviourSingleton<ActionController> {
	/// <summary>
	/// Grids receive buttons by category, the CategoryTab objects receive new-action marks, and
	/// tabs, categories and lose are swapped when the game is lost.
	/// </summary>
	[SerializeField]
	public GameObject noneGrid, jobGrid,skillGrid,buysellGrid,
		CategoryTabNone,CategoryTabJob,CategoryTabSkill,CategoryTabBuysell,
		NewActionsMarkPrefab,buttonPrefab,tabs,categories,lose;
	
	/// <summary>
	/// Stays false during Start's first UpdateActions pass, so buttons shown at startup are not
	/// marked new.
	/// </summary>
	private bool initialized = false;

	void Start() {

		List<Action> actions = ActionWorkpieces.GetAllActions();

		foreach(Action action in actions) {

			// A category without its own grid falls back to the none grid.
			GameObject grid = null; 
			switch (action.Category) {
				case Action.Categories.none:
					grid = noneGrid; break;
				case Action.Categories.job:
					grid = jobGrid; break;
				case Action.Categories.buysell:
					grid = buysellGrid; break;
				case Action.Categories.skill:
					grid = skillGrid; break;
				default:
					grid = noneGrid; break;
			}

			GameObject buttonObject = NGUITools.AddChild(grid, buttonPrefab);
			ActionButton button = buttonObject.GetComponent<ActionButton>();

			button.SetText(LanguageManager.GetString(action.ID));
			button.action = action;
			// The object name is the key UpdateActions uses to match a button back to its checked
			// action.
			button.name = action.ID;

			//вверхнее описание

			if (action.DescriptionID != string.Empty)
			{
				UILabel description = buttonObject.transform.FindChild("Description").GetComponent<UILabel>();
				if (description != null)
				{
					description.gameObject.SetActive(true);
					description.text = LanguageManager.GetString(action.DescriptionID);
				}
			}
			// Every button starts hidden, and UpdateActions below reveals only the ones in the
			// checked list.
			buttonObject.SetActive(false);
		}

		UpdateActions(noneGrid);
		UpdateActions(jobGrid);
		UpdateActions(skillGrid);
		UpdateActions(buysellGrid);

		initialized = true;
	}
	
	public void UpdateActions(GameObject grid) {
		bool changed = false;
		List<Action> checkedActions = ActionWorkpieces.GetCheckedActions();
		// Passing true includes inactive buttons, which are the ones that may need revealing.
		ActionButton[] buttons = grid.GetComponentsInChildren<ActionButton>(true);

		//условия победы/поражения
		bool canDoVitalAction = checkedActions.FindAll(delegate(Action a) { return a.Vital && a.CheckDo(); }).Count > 0; //проверка поражения

		foreach (ActionButton button in buttons) {
			Action validAction = checkedActions.Find(delegate(Action a) { return a.ID == button.gameObject.name; });		
			
			if (validAction == null) {
				if (button.gameObject.activeSelf) {
					button.gameObject.SetActive(false);
					changed = true;
				}
			}
			else {
				// An action that is still listed but fails CheckDo stays visible and is disabled.
				bool disable = !validAction.CheckDo();
				button.SetMoney(validAction.requireMoney);
				button.Disable(disable);
				if (!button.gameObject.activeSelf) {
					changed = true;
					button.gameObject.SetActive(true);
				
					if (initialized) {
						button.MarkNew();
						NewActionMarkTab(validAction.Category);
					}
				}
			}
		}
		// The game is lost when checked actions exist but no vital one passes CheckDo, so an empty
		// checked list never counts as a loss. This test covers all checked actions, not only this
		// grid, so the four calls in OnTurn reach the same verdict.
		if (!canDoVitalAction && checkedActions.Count>0) {
			GameController.Instance.GameLose(true);
			if (tabs.activeSelf) {
				tabs.SetActive(false);
			}
			if (categories.activeSelf) {
				categories.SetActive(false);
			}
			if (!lose.activeSelf) {
				lose.SetActive(true);
			}
		} else {
			GameController.Instance.GameLose(false);
			if (!tabs.activeSelf) {
				tabs.SetActive(true);
			}
			if (!categories.activeSelf) {
				categories.SetActive(true);
			}
			if (lose.activeSelf) {
				lose.SetActive(false);
			}
		}

		// Layout is redone only when a button was shown or hidden, and the grid's parent must
		// carry a UIScrollView.
		if (changed) {
			UIGrid uigrid = grid.GetComponent<UIGrid>();
			if (uigrid != null) {	
				uigrid.Reposition();
			}
			grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		}
	}

	private void NewActionMarkTab(Action.Categories category) {
		GameObject tab; 
		switch (category) {
			case Action.Categories.none:
				tab = CategoryTabNone; break;
			case Action.Categories.job:
				tab = CategoryTabJob; break;
			case Action.Categories.buysell:
				tab = CategoryTabBuysell; break;
			case Action.Categories.skill:
				tab = CategoryTabSkill; break;
			default:
				tab = CategoryTabNone; break;
		}
		Tab tabComponent = tab.GetComponent<Tab>();
		// MarkNew may return null, and then nothing is anchored. Otherwise the sprite spans from 8
		// pixels left of the tab's left edge to that edge, with its top on the tab's top.
		UISprite newSprite = tabComponent.MarkNew();
		if (newSprite != null) {
			newSprite.leftAnchor.Set(tabComponent.transform, 0, -8);
			newSprite.rightAnchor.Set(tabComponent.transform, 0, 0);
			newSprite.topAnchor.Set(tabComponent.transform, 1, 0);
			newSprite.updateAnchors = UIRect.AnchorUpdate.OnUpdate;
			newSprite.ResetAndUpdateAnchors();

		}
	}

	/// <summary>
	/// Refreshes all four category grids, so the lose check runs four times per call.
	/// </summary>
	public void OnTurn() {

		UpdateActions(noneGrid);
		UpdateActions(jobGrid);
		UpdateActions(skillGrid);
		UpdateActions(buysellGrid);
	}


}
