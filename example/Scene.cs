/*
 * Builds the whole UI hierarchy in code under a "UI Root" object that is inactive while it is
 * being built. Child creates each object, components are attached to it, and the fields the game
 * scripts read are filled in. Load then activates the root and runs one frame. Prefab templates
 * sit under an inactive "Prefabs" holder, and all the controllers share one object. Toggles in
 * numbered groups drive time speed, the menu, the tabs and the action categories, and Shows ties
 * each toggle to the panel it reveals. Order matters: panels and views must already exist when
 * later steps look them up with Find.
 */
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the game's scene in code, as the editor would have saved it: every object and field the
/// scripts read, wired under an inactive root that Load then activates.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Each group number is distinct, so toggles in one group switch among themselves without
    /// affecting the time, menu, tab and category toggles of the other groups.
    /// </summary>
    private const int TIME_GROUP = 1;
    private const int MENU_GROUP = 2;
    private const int TABS_GROUP = 3;
    private const int CATEGORIES_GROUP = 4;

    /// <summary>
    /// Builds the scene, activates it and runs its first frame.
    /// </summary>
    public static GameObject Load()
    {
        // Build leaves the root inactive, so nothing under it is active until the next line.
        GameObject root = Build();
        root.SetActive(true);
        // Load returns only after this first frame has run, so the first console command meets a
        // scene that has already been stepped once.
        EngineLoop.Frame();
        return root;
    }

    public static GameObject Build()
    {
        GameObject root = new GameObject("UI Root");
        // The root is turned off before any component is added, so the whole scene is assembled
        // while inactive.
        root.SetActive(false);
        UIRoot uiRoot = root.AddComponent<UIRoot>();

        // ItemWorkpieces.Add looks this object up by the name "GAv3" and reads its
        // GoogleAnalyticsV3, so the name must stay as it is.
        GoogleAnalyticsV3 ga = Child(root, "GAv3").AddComponent<GoogleAnalyticsV3>();

        // Prefabs live under an inactive holder, out of the scene.
        GameObject prefabs = Child(root, "Prefabs");
        prefabs.SetActive(false);
        GameObject mark = Child(prefabs, "Mark");
        mark.AddComponent<UISprite>();
        // Host.Show reports an object as blinking while its NewActionMarkBlink clip plays. Every
        // clip on the mark is 0.5 long.
        Clips(mark, 0.5f, "NewActionMarkBlink", "NewActionMarkFadeout");
        mark.AddComponent<AudioSource>();

        GameObject buttonPrefab = Child(prefabs, "ActionButton");
        ActionButton actionButton = buttonPrefab.AddComponent<ActionButton>();
        buttonPrefab.AddComponent<UIButton>();
        actionButton.Background = Child(buttonPrefab, "Background").AddComponent<UISprite>();
        actionButton.Text = Label(buttonPrefab, "Text", string.Empty);
        actionButton.Description = Label(buttonPrefab, "Description", string.Empty);
        // The description starts hidden on the button template.
        actionButton.Description.gameObject.SetActive(false);
        actionButton.money = Label(buttonPrefab, "Money", string.Empty);
        actionButton.newMarkPrefab = mark;
        // The chained assignment gives the text, the description and the background the same mid
        // grey when disabled.
        actionButton.TextDisabledColor = actionButton.DescriptionDisabledColor = actionButton.BackgroundDisabledColor = new Color(0.5f, 0.5f, 0.5f);

        GameObject itemPrefab = Child(prefabs, "ItemEntry");
        itemPrefab.AddComponent<ItemObject>();
        Label(itemPrefab, "Text", string.Empty);
        Label(itemPrefab, "Description", string.Empty);
        // The progress slider starts hidden on the item template.
        Child(itemPrefab, "Progress").AddComponent<UISlider>().gameObject.SetActive(false);

        GameObject objectivePrefab = Child(prefabs, "ObjectiveEntry");
        Child(objectivePrefab, "Background").AddComponent<UISprite>();
        Label(objectivePrefab, "Text", string.Empty);
        Label(objectivePrefab, "DoneText", string.Empty).gameObject.SetActive(false);
        Label(objectivePrefab, "Description", string.Empty);

        GameObject achievementPrefab = Child(prefabs, "AchievementEntry");
        Label(achievementPrefab, "Text", string.Empty);

        GameObject eventPrefab = Child(prefabs, "EventEntry");
        Label(eventPrefab, "Text", string.Empty);
        Label(eventPrefab, "Day", string.Empty);
        // Both share buttons start hidden on the event template.
        Child(eventPrefab, "ShareFacebook").AddComponent<FacebookButton>().gameObject.SetActive(false);
        Child(eventPrefab, "ShareTwitter").AddComponent<TweetButton>().gameObject.SetActive(false);

        // The controllers share one always active object; GameController starts first.
        GameObject controllers = Child(root, "GameController");
        GameController gameController = controllers.AddComponent<GameController>();
        gameController.googleAnalytics = ga;
        // Both flags are set to true before the root is activated.
        gameController.saveGame = true;
        gameController.loadSavedGame = true;
        ActionController actionController = controllers.AddComponent<ActionController>();
        ItemController itemController = controllers.AddComponent<ItemController>();
        ActivitiesController activitiesController = controllers.AddComponent<ActivitiesController>();
        ObjectivesController objectivesController = controllers.AddComponent<ObjectivesController>();
        AchievementsController achievementsController = controllers.AddComponent<AchievementsController>();

        // The ad controller gets the same analytics component as the game controller.
        Child(root, "AdController").AddComponent<AdController>().googleAnalytics = ga;

        GameObject bonus = Child(root, "EarnDollarBonusScript");
        bonus.AddComponent<EarnDollarBonusScript>().dollarLabel = Label(bonus, "DollarLabel", string.Empty);

        GameObject stats = Child(root, "Stats");
        StatsGUIController statsController = stats.AddComponent<StatsGUIController>();
        // The money label starts with the text "$0". The day label and the stat labels start
        // empty.
        statsController.moneyLabel = Label(stats, "Money", "$0");
        statsController.turnLabel = Label(stats, "Day", string.Empty);
        statsController.energySlider = Child(stats, "Energy").AddComponent<UISlider>();
        // Each stat label is made a child of its own slider, for example Stats/Energy/Label.
        statsController.energyLabel = Label(statsController.energySlider.gameObject, "Label", string.Empty);
        statsController.foodSlider = Child(stats, "Food").AddComponent<UISlider>();
        statsController.foodLabel = Label(statsController.foodSlider.gameObject, "Label", string.Empty);
        statsController.moodSlider = Child(stats, "Mood").AddComponent<UISlider>();
        statsController.moodLabel = Label(statsController.moodSlider.gameObject, "Label", string.Empty);

        GameObject eventBackground = Child(root, "EventBackground");
        eventBackground.AddComponent<UISprite>().topAnchor.absolute = -120;
        eventBackground.AddComponent<EventbackgroundSizeChange>().root = uiRoot;
        eventBackground.AddComponent<GUIDebug>();
        // The collider's bounds are 720 by 120, centred on the origin.
        eventBackground.AddComponent<Collider2D>().bounds = new Bounds(Vector3.zero, new Vector3(720f, 120f, 0f));
        EventController eventController = eventBackground.AddComponent<EventController>();
        eventBackground.AddComponent<AudioSource>();
        UILabel eventLabel = Label(eventBackground, "EventLabel", string.Empty);
        Clips(eventLabel.gameObject, 0.3f, "Event_out", "Event_show", "Event_in");
        // SetField is used here and not a plain assignment. It searches both public and non-public
        // instance fields by name.
        SetField(eventController, "eventLabel", eventLabel);

        // Time and menu
        Toggle(root, "Pause", TIME_GROUP, false, gameController.TimeToggle);
        // The three time toggles share one group, and only Play starts on. Each change calls
        // TimeToggle.
        Toggle(root, "Play", TIME_GROUP, true, gameController.TimeToggle);
        Toggle(root, "PlayFast", TIME_GROUP, false, gameController.TimeToggle);
        GameObject menuPanel = Child(root, "MenuPanel");
        // Menu and Back share a group, so turning one on turns the other off. Back starts on,
        // which leaves Menu off at first.
        UIToggle menu = Toggle(root, "Menu", MENU_GROUP, false, gameController.Pause);
        menu.gameObject.AddComponent<UIButton>();
        // The onChange delegates run in the order they were added: Pause, then OnToggle.Toggle,
        // then the panel switch added by Shows.
        menu.onChange.Add(new EventDelegate(menu.gameObject.AddComponent<OnToggle>().Toggle));
        // Because Menu starts off, Shows hides MenuPanel at first.
        Shows(menu, menuPanel);
        Toggle(root, "Back", MENU_GROUP, true, gameController.UnPause);
        Button<SaveButton>(menuPanel, "Save", "Button_save");
        Button<LoadButton>(menuPanel, "Load", "Button_load");
        Button<ResetButton>(menuPanel, "Reset", "Button_reset");
        Button<ExitButton>(menuPanel, "Exit", "Button_exit");
        Button<ToggleDebug>(menuPanel, "Debug", "Button_debug");
        Label(menuPanel, "DebugLog", string.Empty).gameObject.AddComponent<MenuLogger>();

        // Tabs and their panels
        GameObject tabs = Child(root, "tabs");
        GameObject panels = Child(root, "Panels");
        // Only the actions tab starts on, so Shows leaves ActionsPanel active and the other six
        // panels hidden at first.
        Tab(tabs, "Tab_actions", TABS_GROUP, true, mark, Child(panels, "ActionsPanel"));
        Tab itemsTab = Tab(tabs, "Tab_items", TABS_GROUP, false, mark, Child(panels, "ItemsPanel"));
        Tab activitiesTab = Tab(tabs, "Tab_activities", TABS_GROUP, false, mark, Child(panels, "ActivitiesPanel"));
        Tab objectivesTab = Tab(tabs, "Tab_objectives", TABS_GROUP, false, mark, Child(panels, "ObjectivesPanel"));
        Tab(tabs, "Tab_achievements", TABS_GROUP, false, mark, Child(panels, "AchievementsPanel"));
        Tab(tabs, "Tab_events", TABS_GROUP, false, mark, Child(panels, "EventsPanel"));
        Tab(tabs, "Tab_news", TABS_GROUP, false, mark, Child(panels, "NewsPanel"));
        // Transform.Find looks only at direct children, which is why each panel is created
        // directly under Panels.
        Transform panel = panels.transform;

        GameObject actionsPanel = panel.Find("ActionsPanel").gameObject;
        GameObject categories = Child(actionsPanel, "categories");
        actionController.buttonPrefab = buttonPrefab;
        actionController.NewActionsMarkPrefab = mark;
        actionController.tabs = tabs;
        actionController.categories = categories;
        // The category tabs create the NoneView, JobView, SkillView and BuysellView objects. The
        // ActionGrid calls below find these by name, so these lines must come first.
        actionController.CategoryTabNone = Tab(categories, "Category_none", CATEGORIES_GROUP, true, mark, Child(actionsPanel, "NoneView")).gameObject;
        actionController.CategoryTabJob = Tab(categories, "Category_job", CATEGORIES_GROUP, false, mark, Child(actionsPanel, "JobView")).gameObject;
        actionController.CategoryTabSkill = Tab(categories, "Category_skill", CATEGORIES_GROUP, false, mark, Child(actionsPanel, "SkillView")).gameObject;
        actionController.CategoryTabBuysell = Tab(categories, "Category_buysell", CATEGORIES_GROUP, false, mark, Child(actionsPanel, "BuysellView")).gameObject;
        actionController.noneGrid = ActionGrid(actionsPanel, "NoneView");
        actionController.jobGrid = ActionGrid(actionsPanel, "JobView");
        actionController.skillGrid = ActionGrid(actionsPanel, "SkillView");
        actionController.buysellGrid = ActionGrid(actionsPanel, "BuysellView");
        actionController.lose = Child(actionsPanel, "lose");
        Label(actionController.lose, "Label", "Label_lose").gameObject.AddComponent<LabelTranslate>();
        Button<ResetButton>(actionController.lose, "LoseReset", "Button_reset");
        // The lose panel is built complete, with its label and reset button, and then hidden.
        actionController.lose.SetActive(false);

        itemController.prefab = itemPrefab;
        // Grid adds View/Grid under ItemsPanel and returns the inner Grid object.
        itemController.grid = Grid(panel.Find("ItemsPanel").gameObject);
        itemController.labelNoItems = NoLabel(panel.Find("ItemsPanel").gameObject, "Label_no_items");
        itemController.itemsTab = itemsTab;

        // Activities use the same entry template as items.
        activitiesController.prefab = itemPrefab;
        activitiesController.grid = Grid(panel.Find("ActivitiesPanel").gameObject);
        activitiesController.LabelNoActivities = NoLabel(panel.Find("ActivitiesPanel").gameObject, "Label_no_activities");
        activitiesController.activitiesTab = activitiesTab;

        objectivesController.prefab = objectivePrefab;
        objectivesController.grid = Grid(panel.Find("ObjectivesPanel").gameObject);
        objectivesController.labelNoObjectives = NoLabel(panel.Find("ObjectivesPanel").gameObject, "Label_no_objectives");
        objectivesController.objectivesTab = objectivesTab;

        achievementsController.prefab = achievementPrefab;
        achievementsController.grid = Grid(panel.Find("AchievementsPanel").gameObject);

        // The events panel builds its own scroll view with a UITable in place of a Grid.
        GameObject eventsView = Child(panel.Find("EventsPanel").gameObject, "EventsView");
        eventsView.AddComponent<UIScrollView>();
        GameObject eventsTable = Child(eventsView, "EventsTable");
        eventsTable.AddComponent<UITable>();
        eventsTable.AddComponent<EventGrid>().prefab = eventPrefab;

        // The news text is the literal "Label_news", with a LabelTranslate component added.
        UILabel news = Label(panel.Find("NewsPanel").gameObject, "News", "Label_news");
        news.gameObject.AddComponent<LabelTranslate>();
        news.gameObject.AddComponent<NewsScript>().ga = ga;

        GameObject mainCamera = Child(root, "Main Camera");
        mainCamera.AddComponent<Camera>();
        GameObject viewport = Child(root, "Viewport");
        viewport.AddComponent<Camera>();
        UIViewport uiViewport = viewport.AddComponent<UIViewport>();
        uiViewport.topLeft = Child(viewport, "TopLeft").transform;
        // The two corner objects sit at (-0.5, 0.5) and (0.5, -0.5), a unit square centred on the
        // origin.
        uiViewport.topLeft.position = new Vector3(-0.5f, 0.5f, 0f);
        uiViewport.bottomRight = Child(viewport, "BottomRight").transform;
        uiViewport.bottomRight.position = new Vector3(0.5f, -0.5f, 0f);

        return root;
    }

    private static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        // Parenting makes each new object take on the inactive state of whatever holder or root it
        // sits under.
        go.transform.parent = parent.transform;
        return go;
    }

    private static UILabel Label(GameObject parent, string name, string text)
    {
        UILabel label = Child(parent, name).AddComponent<UILabel>();
        // The text is stored as given. For buttons, tabs and "no" labels it is an ID string,
        // paired with a LabelTranslate component.
        label.text = text;
        return label;
    }

    private static void Clips(GameObject go, float length, params string[] names)
    {
        // Every clip gets the same length, and the clips are added in the order given.
        Animation animation = go.AddComponent<Animation>();
        foreach (string name in names)
            animation.AddClip(name, length);
    }

    private static void SetField(object target, string name, object value)
    {
        // GetField returns null for a name it cannot find, so a field name that matches nothing
        // makes this line throw and not set anything.
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }

    private static UIToggle Toggle(GameObject parent, string name, int group, bool on, EventDelegate.Callback call)
    {
        UIToggle toggle = Child(parent, name).AddComponent<UIToggle>();
        toggle.group = group;
        toggle.startsActive = on;
        // Tab passes null here, so no callback is added. It attaches its own delegates afterwards.
        if (call != null)
            toggle.onChange.Add(new EventDelegate(call));
        return toggle;
    }

    /// <summary>
    /// The target is shown while the toggle is on.
    /// </summary>
    private static void Shows(UIToggle toggle, GameObject target)
    {
        // The target's first state comes from startsActive. After that it follows the toggle,
        // reading UIToggle.current, the toggle whose onChange is running.
        target.SetActive(toggle.startsActive);
        toggle.onChange.Add(new EventDelegate(() => target.SetActive(UIToggle.current.value)));
    }

    private static Tab Tab(GameObject parent, string name, int group, bool on, GameObject mark, GameObject target)
    {
        // The tab toggle gets no callback of its own. Tab.OnToggle and then the Shows delegate are
        // added after it.
        UIToggle toggle = Toggle(parent, name, group, on, null);
        Tab tab = toggle.gameObject.AddComponent<Tab>();
        tab.newMarkPrefab = mark;
        toggle.gameObject.AddComponent<UIButton>();
        // A tab's label text is the tab's own object name, for example "Tab_items".
        Label(toggle.gameObject, "Label", name).gameObject.AddComponent<LabelTranslate>();
        toggle.onChange.Add(new EventDelegate(tab.OnToggle));
        Shows(toggle, target);
        return tab;
    }

    private static void Button<T>(GameObject parent, string name, string textID) where T : MonoBehaviour
    {
        GameObject go = Child(parent, name);
        // T is the component that does the button's work, for example SaveButton. The UIButton is
        // added next to it.
        go.AddComponent<T>();
        go.AddComponent<UIButton>();
        Label(go, "Label", textID).gameObject.AddComponent<LabelTranslate>();
    }

    /// <summary>
    /// A scroll view under parent, holding a grid.
    /// </summary>
    private static GameObject Grid(GameObject parent)
    {
        // The fixed names "View" and "Grid" make each panel's grid sit at View/Grid.
        GameObject view = Child(parent, "View");
        view.AddComponent<UIScrollView>();
        GameObject grid = Child(view, "Grid");
        grid.AddComponent<UIGrid>();
        grid.AddComponent<GridReposition>();
        return grid;
    }

    private static GameObject ActionGrid(GameObject actionsPanel, string view)
    {
        // The view must already be a direct child of actionsPanel. Otherwise Find returns null and
        // .gameObject throws.
        GameObject grid = Grid(actionsPanel.transform.Find(view).gameObject);
        grid.AddComponent<ActionGrid>();
        return grid;
    }

    private static GameObject NoLabel(GameObject parent, string textID)
    {
        UILabel label = Label(parent, "NoLabel", textID);
        label.gameObject.AddComponent<LabelTranslate>();
        // The GameObject is returned and not the UILabel, because the controllers' fields take the
        // object.
        return label.gameObject;
    }
}
