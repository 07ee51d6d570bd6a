using System.Collections.Generic;
using System.IO;
using GoogleMobileAds.Api;
using Life;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of the game, played through the scene the console host loads.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Paths under the scene root in the form Game.Find takes. The trailing slash lets a row name
    /// and its child be appended.
    /// </summary>
    private const string NONE_GRID = "Panels/ActionsPanel/NoneView/View/Grid/";
    private const string ITEMS_GRID = "Panels/ItemsPanel/View/Grid/";

    [Fact]
    public void StartLoadsTheSaveInTheSystemLanguage()
    {
        Game.Start();
        Game.Run("click Action_work", "click Menu", "click Save");

        // Starting again from the same folder under ru-RU keeps the $10 earned by the saved shift
        // but shows the labels in Russian.
        Game.Start(Application.persistentDataPath, "ru-RU");
        Assert.Equal(10, Player.Money());
        Assert.Equal("Отработать смену", Game.Text(NONE_GRID + "Action_work/Text"));
        Assert.Equal("Действия", Game.Text("tabs/Tab_actions/Label"));
        Assert.True(Game.Find("Panels/ObjectivesPanel/View/Grid/Objective_get_job").activeSelf);
    }

    [Fact]
    public void DaysPassWithIncomeItemsEventsAndAutosave()
    {
        Game.Start();
        Assert.Contains(EventLog.GetAll(), m => m.eventID == "Event_game_begin" && m.day == 1);
        ItemWorkpieces.GiveItemByID("Item_nogroup_shop");
        // Runs of about two seconds make a day: 2.1 s reaches day 2, with the shop's income of 40
        // and energy at 45.
        Game.Run("wait 2.1");
        Assert.Equal(2, Player.Day());
        Assert.Equal(40, Player.Instance.State.DayIncome);
        Assert.Equal(45, Player.Energy());

        // Another 6.1 s (8.2 s in all) reaches day 5. Money of at least 120 fits three or more
        // days of the shop's 40, and the save file proves an autosave ran.
        Game.Run("wait 6.1");
        Assert.Equal(5, Player.Day());
        Assert.True(Player.Money() >= 120);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "savegame.dat")));
    }

    [Fact]
    public void TimeControlsSpeedAndPauseTheGame()
    {
        Game.Start();
        // Fast play reaches day 3 within 1.1 s, so it runs at least four seconds of game time. The
        // test fixes no exact speed.
        Game.Run("click PlayFast", "wait 1.1");
        Assert.Equal(3, Player.Day());

        float money = Player.Money();
        // While paused, neither the day nor the money moves and a work click pays nothing. The
        // label's red channel at 0.5 shows the action dimmed.
        Game.Run("click Pause", "wait 3", "click Action_work");
        Assert.Equal(3, Player.Day());
        Assert.Equal(money, Player.Money());
        Assert.Equal(0.5f, Game.Find(NONE_GRID + "Action_work/Text").GetComponent<UILabel>().color.r, 2);

        // The open menu holds time even after Play. Only after Back does 2.1 s bring day 4.
        Game.Run("click Play", "click Menu", "wait 3");
        Assert.Equal(3, Player.Day());
        Game.Run("click Back", "wait 2.1");
        Assert.Equal(4, Player.Day());
    }

    [Fact]
    public void ActionAppliesItsEffectsAndCannotBeDoneUnpaid()
    {
        Game.Start();
        // One shift leaves money 10, energy 30 and food 40, and prints its analytics event. The
        // eat row shows a price of $5.
        Assert.Contains("Analytics event: Action / Action_work", Game.Run("click Action_work"));
        Assert.Equal(10, Player.Money());
        Assert.Equal(30, Player.Energy());
        Assert.Equal(40, Player.Food());
        Assert.Equal("-$5", Game.Text(NONE_GRID + "Action_eat/Money"));

        // Two eat clicks at $5 take the 10 down to 0. The button is then disabled, and a third
        // click is refused with a message, leaving money at 0.
        Game.Run("click Action_eat 2");
        Assert.Equal(0, Player.Money());
        Assert.False(Game.Find(NONE_GRID + "Action_eat").GetComponent<UIButton>().isEnabled);
        Assert.Contains("Action_eat is disabled", Game.Run("click Action_eat"));
        Assert.Equal(0, Player.Money());
    }

    [Fact]
    public void NewActionIsMarkedAndItsTabBadgeClears()
    {
        Game.Start();
        // With $100 added, buying brush and easel unlocks painting in the skill view with a new
        // mark, and the skill category's badge blinks.
        Player.ChangeMoney(100);
        Game.Run("click Category_buysell", "click Action_buy_brush", "click Action_buy_easel");
        GameObject paint = Game.Find("Panels/ActionsPanel/SkillView/View/Grid/Action_paint");
        Assert.True(paint.activeSelf);
        Assert.NotNull(paint.transform.Find("Mark"));
        Animation badge = Game.Find("Panels/ActionsPanel/categories/Category_skill/Mark").GetComponent<Animation>();
        Assert.True(badge.IsPlaying("NewActionMarkBlink"));
        Assert.Contains("Panels/ActionsPanel/categories/Category_skill/Mark: blinking", Game.Run("show"));

        // Opening the category stops its badge, while the action's own mark keeps blinking.
        Game.Run("click Category_skill", "wait 0.1");
        Assert.False(badge.IsPlaying("NewActionMarkBlink"));
        Assert.True(paint.transform.Find("Mark").GetComponent<Animation>().IsPlaying("NewActionMarkBlink"));
    }

    [Fact]
    public void LosingStopsTimeUntilReset()
    {
        Game.Start();
        // Cutting food by 50 and acting loses the game within 3 s. The lose panel hides tabs and
        // categories, and the day stays 1 because time stops.
        Player.ChangeFood(-50);
        Game.Run("click Action_earn_dollar", "wait 3");
        Assert.True(Game.Find("Panels/ActionsPanel/lose").activeSelf);
        Assert.False(Game.Find("tabs").activeSelf);
        Assert.False(Game.Find("Panels/ActionsPanel/categories").activeSelf);
        Assert.Equal(1, Player.Day());

        // LoseReset lets time run again: 2.1 s later it is day 2 and food is back at 50.
        Game.Run("click LoseReset", "wait 2.1");
        Assert.False(Game.Find("Panels/ActionsPanel/lose").activeSelf);
        Assert.True(Game.Find("tabs").activeSelf);
        Assert.Equal(2, Player.Day());
        Assert.Equal(50, Player.Food());
    }

    [Fact]
    public void ItemsAreListedWithTheirEffects()
    {
        Game.Start();
        // NoLabel shows while nothing is owned. $130 pays for the dog and the bike.
        Assert.True(Game.Find("Panels/ItemsPanel/NoLabel").activeSelf);
        Player.ChangeMoney(130);
        Game.Run("click Category_buysell", "click Action_buy_dog");
        Assert.Contains("Analytics event: Item / Get / Item_nogroup_bike", Game.Run("click Action_buy_bike"));
        string dog = Game.Text(ITEMS_GRID + "Item_nogroup_dog/Description");
        // The dog's description opens with a colour tag and names its daily food cost.
        Assert.StartsWith("[00CC0088]", dog);
        Assert.Contains("Food -5 \\ day", dog);
        Assert.False(Game.Find("Panels/ItemsPanel/NoLabel").activeSelf);
        Assert.NotNull(Game.Find("tabs/Tab_items/Mark"));

        // After food drops by 100 and a day passes, the dog's colour tag changes. Two copies of
        // one picture share a row with the count (2).
        Player.ChangeFood(-100);
        ItemWorkpieces.GiveItemByID("Item_picture_finished_level1");
        ItemWorkpieces.GiveItemByID("Item_picture_finished_level1");
        Game.Run("wait 2.1");
        Assert.StartsWith("[CC000088]", Game.Text(ITEMS_GRID + "Item_nogroup_dog/Description"));
        Assert.EndsWith("(2)", Game.Text(ITEMS_GRID + "Item_picture_finished_level1/Text"));
    }

    [Fact]
    public void ActivitiesShowProgressAndAJobClimbs()
    {
        Game.Start();
        // After one day in the programmer job, progress reads 0.25. After 6.1 s more, the level1
        // row has been replaced by level2.
        Game.Run("click Category_job", "click Action_job_programmer", "click Tab_activities", "wait 2.1");
        GameObject progress = Game.Find("Panels/ActivitiesPanel/View/Grid/Job_programmer_level1/Progress");
        Assert.True(progress.activeSelf);
        Assert.Equal(0.25f, progress.GetComponent<UISlider>().value);

        Game.Run("wait 6.1");
        Assert.NotNull(Game.Find("Panels/ActivitiesPanel/View/Grid/Job_programmer_level2"));
        Assert.Null(Game.Find("Panels/ActivitiesPanel/View/Grid/Job_programmer_level1"));
    }

    [Fact]
    public void ObjectiveDoneIsStruckThroughAndRewardedOnce()
    {
        Game.Start();
        string row = "Panels/ObjectivesPanel/View/Grid/Objective_first_money/";
        // The row first names its reward. With $50, the objective completes within 4.1 s: its text
        // gets the [s] tag, DoneText shows and mood reaches 60.
        Assert.StartsWith(LanguageManager.GetString("Reward"), Game.Text(row + "Description"));
        Player.ChangeMoney(50);
        Game.Run("wait 4.1");
        Assert.StartsWith("[s]", Game.Text(row + "Text"));
        Assert.True(Game.Find(row + "DoneText").activeSelf);
        Assert.Equal(60, Player.Mood());
    }

    [Fact]
    public void AchievementIsEarnedListedAndLogged()
    {
        Game.Start();
        // A shift and one day earn the test achievement, listed by its localized name and logged
        // as shareable. Reset then removes its row.
        Game.Run("click Action_work", "wait 2.1", "click Tab_achievements");
        Assert.Equal(LanguageManager.GetString("Ach_test"), Game.Text("Panels/AchievementsPanel/View/Grid/Ach_test/Text"));
        Assert.Contains(EventLog.GetAll(), m => m.eventID == "Event_ach_test" && m.share);

        Game.Run("click Menu", "click Reset");
        Assert.Null(Game.Find("Panels/AchievementsPanel/View/Grid/Ach_test"));
    }

    [Fact]
    public void TickerShowsEachNewEventThenEventsAgain()
    {
        Game.Start();
        List<string> seen = new List<string>();
        // Forty frames record each change of the ticker label: the game-begin event shows once,
        // between two plain Events labels.
        for (int i = 0; i < 40; i++)
        {
            EngineLoop.Frame();
            string text = Game.Text("EventBackground/EventLabel");
            if (seen.Count == 0 || seen[seen.Count - 1] != text)
                seen.Add(text);
        }
        Assert.Equal(new[] { "Events", LanguageManager.GetString("Event_game_begin"), "Events" }, seen);

        // A text longer than 55 characters is cut to its first 55 and ends with "...".
        EventWorkpieces.DoEventByID("Event_found_money");
        Game.Run("wait 0.5");
        string found = LanguageManager.GetString("Event_found_money");
        Assert.True(found.Length > 55);
        Assert.Equal(found.Substring(0, 55) + "...", Game.Text("EventBackground/EventLabel"));
    }

    [Fact]
    public void EventLogListsNewestFirstWithShareButtons()
    {
        Game.Start();
        // Pause holds time and SetDefault resets the log, so the table's first row is the
        // no-events placeholder.
        Game.Run("click Pause");
        EventLog.Instance.SetDefault();
        Game.Run("click Tab_events");
        Transform table = Game.Find("Panels/EventsPanel/EventsView/EventsTable").transform;
        Assert.Equal(LanguageManager.GetString("Label_no_events"), table.GetChild(0).Find("Text").GetComponent<UILabel>().text);

        EventWorkpieces.DoEventByID("Event_ach_test");
        Game.Run("wait 0.1");
        // Each new event goes on top, so after two events the found-money row comes first.
        Assert.Equal(LanguageManager.GetString("Event_ach_test"), table.GetChild(0).Find("Text").GetComponent<UILabel>().text);
        EventWorkpieces.DoEventByID("Event_found_money");
        Game.Run("wait 0.1");
        Assert.Equal(2, table.childCount);
        Assert.Equal(LanguageManager.GetString("Event_found_money"), table.GetChild(0).Find("Text").GetComponent<UILabel>().text);
        // Only the test achievement's row, whose event the achievement test finds shareable, shows
        // a Twitter button. Each row shows its day.
        Assert.False(table.GetChild(0).Find("ShareTwitter").gameObject.activeSelf);
        Assert.True(table.GetChild(1).Find("ShareTwitter").gameObject.activeSelf);
        Assert.Equal("Day: 1", table.GetChild(1).Find("Day").GetComponent<UILabel>().text);
    }

    [Fact]
    public void ShareOpensTheAddressWithTheEventText()
    {
        Game.Start();
        EventWorkpieces.DoEventByID("Event_ach_test");
        string text = WWW.EscapeURL(LanguageManager.GetString("Event_ach_test"));
        string printed = Game.Run("click Tab_events", "click ShareTwitter", "click ShareFacebook");
        Assert.Contains("OpenURL: http://twitter.com/intent/tweet?text=" + text, printed);
        Assert.Contains("&description=" + text + "&", printed);
    }

    [Fact]
    public void SaveLoadResetAndExitButtons()
    {
        Game.Start();
        // Load brings back the saved 10 over the 100 added since. Reset gives money 0 and energy
        // 50. Exit sets Quitting and saves, since the next start from the same folder finds 7.
        Game.Run("click Action_work", "click Menu", "click Save");
        Player.ChangeMoney(100);
        Game.Run("click Load");
        Assert.Equal(10, Player.Money());

        Game.Run("click Reset");
        Assert.Equal(0, Player.Money());
        Assert.Equal(50, Player.Energy());

        Player.ChangeMoney(7);
        Game.Run("click Exit");
        Assert.True(EngineLoop.Quitting);
        Game.Start(Application.persistentDataPath);
        Assert.Equal(7, Player.Money());
    }

    [Fact]
    public void SixClicksShowTheDebugLogAndOneMoreHidesIt()
    {
        Game.Start();
        // Five Save clicks leave the debug log empty and a sixth shows it. A logged error then
        // appears with the trace marker after a frame.
        Game.Run("click Menu", "click Save 5");
        Assert.Equal(string.Empty, Game.Text("MenuPanel/DebugLog"));
        Game.Run("click Save");
        Debug.LogError("Debug log check");
        Game.Run("wait 0.1");
        Assert.Contains("Current banner ID", Game.Text("MenuPanel/DebugLog"));
        Assert.Contains("Debug log check\n====!!!log trace!!!====", Game.Text("MenuPanel/DebugLog"));

        // One Debug click hides the log, and six more show it again.
        Game.Run("click Debug");
        Assert.Equal(string.Empty, Game.Text("MenuPanel/DebugLog"));
        Game.Run("click Debug 6");
        Assert.NotEqual(string.Empty, Game.Text("MenuPanel/DebugLog"));
    }

    [Fact]
    public void StatsShowMoneyIncomeDayAndBars()
    {
        Game.Start();
        // A day with the shop gives +$40 income. 1234.5 shows with en-US grouping, and energy 45
        // of 100 fills the slider to 0.45.
        ItemWorkpieces.GiveItemByID("Item_nogroup_shop");
        Game.Run("wait 3");
        Player.Instance.State.Money = 1234.5f;
        Game.Run("wait 0.1");
        Assert.Equal("$1,234.5 (+$40\\day)", Game.Text("Stats/Money"));
        Assert.Equal("Day: 2", Game.Text("Stats/Day"));
        Assert.Equal("ENERGY (45 \\ 100)", Game.Text("Stats/Energy/Label"));
        Assert.Equal(0.45f, Game.Find("Stats/Energy").GetComponent<UISlider>().value, 2);
    }

    [Fact]
    public void FastTapsGatherDollarsPaidWhenTheyStop()
    {
        Game.Start();
        // Ten fast taps show +$10 with a 1.02 multiplier but pay nothing yet. 1.6 s after the taps
        // stop, the player gets 10 × 1.02 = 10.2.
        Game.Run("click Action_earn_dollar 10");
        Assert.Equal("+$10\nx1.02", Game.Text("EarnDollarBonusScript/DollarLabel"));
        Assert.Equal(0, Player.Money());
        Game.Run("wait 1.6");
        Assert.Equal(10.2f, Player.Money(), 1);
    }

    [Fact]
    public void BannerLoadsRetriesAfterAFailureAndTheEventsMakeRoom()
    {
        Game.Start();
        // The banner loads within 0.1 s, and the event background's top anchor moves to -40. A
        // reported failure drops the banner, it returns 0.1 s later, and the anchor stays at -40.
        Game.Run("wait 0.1");
        Assert.True(AdController.Instance.IsBanner());
        UISprite background = Game.Find("EventBackground").GetComponent<UISprite>();
        Assert.Equal(-40, background.topAnchor.absolute);

        AdController.Instance.HandleAdFailedToLoad(null, new AdFailedToLoadEventArgs { Message = "No fill" });
        Assert.False(AdController.Instance.IsBanner());
        Game.Run("wait 0.1");
        Assert.True(AdController.Instance.IsBanner());
        Assert.Equal(-40, background.topAnchor.absolute);
    }

    [Fact]
    public void NewsShowsInThePlayersLanguageAndItsLinkOpens()
    {
        Game.Start();
        Game.Run("click Tab_news");
        // English news carries a BBCode url tag. One set of click arguments opens the link; the
        // other opens nothing.
        Assert.Contains("[url=http://news.example/life/news1.html]", Game.Text("Panels/NewsPanel/News"));
        Assert.Contains("OpenURL: http://news.example/life/news1.html", Game.Run("click News 1 3 -2.5"));
        Assert.DoesNotContain("OpenURL", Game.Run("click News 1 3 -0.5"));

        Game.Start(null, "ru-RU");
        Game.Run("click Tab_news");
        Assert.Contains("Читать", Game.Text("Panels/NewsPanel/News"));
    }

    [Fact]
    public void EmptyNewsLeavesTheLabel()
    {
        string news = Path.Combine(Path.GetDirectoryName(typeof(Game).Assembly.Location), "../../../../../stubs/GameServer/bin/Debug/net10.0/news/en.txt");
        File.Move(news, news + ".away");
        try
        {
            Game.Start();
            Game.Run("click Tab_news", "wait 0.1");
            // With no English news file, the label keeps its localized default.
            Assert.Equal(LanguageManager.GetString("Label_news"), Game.Text("Panels/NewsPanel/News"));
        }
        finally
        {
            File.Move(news + ".away", news);
        }
    }

    [Fact]
    public void ErrorsAndWarningsAreReported()
    {
        Game.Start();
        Debug.LogError("Report check error");
        Debug.LogWarning("Report check warning");
        Game.Run("wait 0.1");
        string reports = File.ReadAllText(Game.Reports);
        Assert.Matches(@"Report check error \| .+ \| LinuxPlayer \| error \| 0\.0\.0", reports);
        Assert.Contains("Report check warning |  | LinuxPlayer | warning | 0.0.0", reports);
    }

    [Fact]
    public void TabShowsItsPanelAndClearsItsBadge()
    {
        Game.Start();
        // A new item makes the items tab's badge blink. Clicking the tab prints the analytics
        // screen, swaps panels, stops the badge and disables the tab.
        ItemWorkpieces.GiveItemByID("Item_nogroup_dog");
        Game.Run("click Action_work");
        Animation badge = Game.Find("tabs/Tab_items/Mark").GetComponent<Animation>();
        Assert.True(badge.IsPlaying("NewActionMarkBlink"));

        Assert.Contains("Analytics screen: Tab_items", Game.Run("click Tab_items", "wait 0.1"));
        Assert.True(Game.Find("Panels/ItemsPanel").activeSelf);
        Assert.False(Game.Find("Panels/ActionsPanel").activeSelf);
        Assert.False(badge.IsPlaying("NewActionMarkBlink"));
        Assert.Contains("Tab_items is disabled", Game.Run("click Tab_items"));
    }

    [Fact]
    public void LayoutHelpersRepositionAndFollowTheCorners()
    {
        Game.Start();
        // With two items, the bike's row is placed at y -1. The Viewport camera gets size 0.5 and
        // a rect starting at y 0.25, and nothing printed mentions an exception.
        ItemWorkpieces.GiveItemByID("Item_nogroup_dog");
        ItemWorkpieces.GiveItemByID("Item_nogroup_bike");
        string printed = Game.Run("click Action_work", "click Tab_items", "wait 0.3");
        Assert.Equal(-1f, Game.Find(ITEMS_GRID + "Item_nogroup_bike").transform.localPosition.y);
        Camera viewport = Game.Find("Viewport").GetComponent<Camera>();
        Assert.Equal(0.5f, viewport.orthographicSize, 3);
        Assert.Equal(0.25f, viewport.rect.y, 3);
        Assert.DoesNotContain("Exception", printed);
    }
}
