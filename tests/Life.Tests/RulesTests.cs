/*
 * Runs the game's static entry points through whole scenarios and checks the numbers they leave
 * behind. Each test calls Game.Start first. It then changes state only through the player,
 * workpiece, action and save methods. Player, item and objective state carries from one call to
 * the next, so the steps within a test must keep their order. An item given early shapes later
 * turn results, and the save made before the second Game.Start is what the reload reads.
 */
using System.Collections.Generic;
using System.IO;
using Life;
using Xunit;

/// <summary>
/// The rules the game's own classes carry: the day's turn, clamping, items, objectives, saving,
/// and the content and strings they are built from.
/// </summary>
public class RulesTests
{
    [Fact]
    public void TurnPaysTheDayIncomeTheItemsGathered()
    {
        Game.Start();
        ItemWorkpieces.GiveItemByID("Item_nogroup_shop");
        // The shop pays into DayIncome, not into money: one item turn with only the shop leaves
        // income at 40 and energy at 45.
        ItemController.Instance.OnTurn();
        Assert.Equal(40, Player.Instance.State.DayIncome);
        Assert.Equal(45, Player.Energy());

        // The player's own turn closes the day. The day goes from 1 to 2, the 40 of income moves
        // into money, and DayIncome returns to 0.
        Player.Instance.OnTurn();
        Assert.Equal(2, Player.Day());
        Assert.Equal(40, Player.Money());
        Assert.Equal(0, Player.Instance.State.DayIncome);
    }

    [Fact]
    public void StatsStayWithinZeroAndTheirMaximum()
    {
        Game.Start();
        // Out-of-range changes are clamped rather than refused: +500 energy stops at the maximum
        // of 100, and -500 food stops at 0.
        Player.ChangeEnergy(500);
        Player.ChangeFood(-500);
        // Lowering a maximum also clamps the current value, so mood ends at 20 once its maximum
        // drops by 80.
        Player.ChangeMaxMood(-80);
        Assert.Equal(100, Player.Energy());
        Assert.Equal(0, Player.Food());
        Assert.Equal(20, Player.Mood());
    }

    [Fact]
    public void ItemsAreGivenDestroyedReplacedAndGrouped()
    {
        Game.Start();
        ItemWorkpieces.GiveItemByID("Item_nogroup_brush");
        // A second brush does not stack and the count stays 1, while a picture given 12 times
        // stops at 10.
        ItemWorkpieces.GiveItemByID("Item_nogroup_brush");
        for (int i = 0; i < 12; i++)
            ItemWorkpieces.GiveItemByID("Item_picture_finished_level1");
        // An ID the content does not know can still be given and destroyed, after which Have
        // reports false.
        ItemWorkpieces.GiveItemByID("Item_unknown");
        ItemWorkpieces.DestroyItemByID("Item_unknown");
        Assert.Equal(1, Game.Item("Item_nogroup_brush").Count);
        Assert.Equal(10, Game.Item("Item_picture_finished_level1").Count);
        Assert.False(ItemWorkpieces.Have("Item_unknown"));
        // Destroying an item that is not held raises no error and does not block giving it
        // afterwards.
        ItemWorkpieces.DestroyItemByID("Item_nogroup_dog");
        ItemWorkpieces.GiveItemByID("Item_nogroup_dog");
        Assert.True(ItemWorkpieces.Have("Item_nogroup_dog"));

        ItemWorkpieces.GiveItemByID("Item_university_study");
        // Replacing swaps one ID for the other, and the degree's effect shows at once as maximum
        // energy 110.
        ItemWorkpieces.ReplaceItems("Item_university_study", "Item_university_degree");
        Assert.False(ItemWorkpieces.Have("Item_university_study"));
        Assert.True(ItemWorkpieces.Have("Item_university_degree"));
        Assert.Equal(110, Player.Instance.State.MaxEnergy);

        ItemWorkpieces.GiveItemByID("Job_sport_level1");
        // GetItemFromGroup returns the held item of that group, or null when none is held.
        // DestroyAllItemsFromGroup brings it back to null.
        Assert.Equal("Job_sport_level1", ItemWorkpieces.GetItemFromGroup("Job_sport").ID);
        Assert.Null(ItemWorkpieces.GetItemFromGroup("Job_programmer"));
        ItemWorkpieces.DestroyAllItemsFromGroup("Job_sport");
        Assert.Null(ItemWorkpieces.GetItemFromGroup("Job_sport"));
    }

    [Fact]
    public void ObjectiveIsShownWhenItsCheckSaysAndRewardedOnce()
    {
        Game.Start();
        // An objective enters the shown list only once its check passes, here as soon as a brush
        // is held.
        Assert.DoesNotContain(ObjectiveWorkpieces.GetShowedObjectives(), o => o.ID == "Objective_brush_easel");
        ItemWorkpieces.GiveItemByID("Item_nogroup_brush");
        Assert.Contains(ObjectiveWorkpieces.GetShowedObjectives(), o => o.ID == "Objective_brush_easel");

        Player.ChangeMoney(60);
        // The second call must not pay the reward again; a mood of exactly 60 after both calls
        // checks this.
        ObjectiveWorkpieces.DoShowedObjectives();
        ObjectiveWorkpieces.DoShowedObjectives();
        Assert.True(ObjectiveWorkpieces.GetAllObjectives().Find(o => o.ID == "Objective_first_money").Done);
        Assert.Equal(60, Player.Mood());
    }

    [Fact]
    public void DryRunsOnlyReportWhatTheirOwnDelegateNeeds()
    {
        Game.Start();
        // CheckDo runs the do delegate only to record what it would need, so 5 lands in
        // requireMoney. The event is neither marked Occured nor written to EventLog.
        Life.Event ev = new Life.Event("Event_test", 1f, e => true, e => { e.ChangeMoney(5); }, true);
        Assert.True(ev.CheckDo());
        Assert.Equal(5, ev.requireMoney);
        Assert.False(ev.Occured);
        Assert.DoesNotContain(EventLog.GetAll(), m => m.eventID == "Event_test");

        Assert.True(new Item("Item_test", i => true, null).CheckDo());
        // The item's requirements are checked apart: CheckGet is expected to fail on the delegate
        // spending 1000 money, while CheckDo still passes.
        Item item = new Item("Item_test", string.Empty, string.Empty, 0, Item.Type.item, i => true, i => { i.ChangeEnergy(-1); }, i => { i.ChangeMoney(-1000); });
        Assert.False(item.CheckGet());
        Assert.True(item.CheckDo());
    }

    [Fact]
    public void LoadRestoresWhatWasSaved()
    {
        Game.Start();
        // The folder is kept so the second Game.Start can read the save back from it.
        string folder = UnityEngine.Application.persistentDataPath;
        Player.ChangeMoney(60);
        ItemWorkpieces.GiveItemByID("Item_university_study");
        Game.Item("Item_university_study").Progress = 0.5f;
        EventWorkpieces.DoEventByID("Event_game_begin");
        // Achievements and objectives are run before saving so that their Occured and Done flags
        // are part of what Save writes.
        AchievementWorkpieces.DoCheckedAchievements();
        ObjectiveWorkpieces.DoShowedObjectives();
        SaveLoad.Save();

        // Starting with the folder rebuilds the game from the save. Each assertion below covers
        // one kind of state: money, item progress, event and achievement flags, objective
        // completion and the event log.
        Game.Start(folder);
        Assert.Equal(60, Player.Money());
        Assert.Equal(0.5f, Game.Item("Item_university_study").Progress);
        Assert.True(EventWorkpieces.GetCheckedEvents().Find(e => e.ID == "Event_game_begin").Occured);
        Assert.True(AchievementWorkpieces.GetAchievementByID("Ach_test").Occured);
        Assert.True(ObjectiveWorkpieces.GetAllObjectives().Find(o => o.ID == "Objective_first_money").Done);
        Assert.Contains(EventLog.GetAll(), m => m.eventID == "Event_ach_test");
    }

    [Fact]
    public void LoadWithoutASaveChangesNothing()
    {
        Game.Start();
        Player.ChangeMoney(7);
        // With no savegame.dat, Load leaves the current state alone. Money stays 7 and no file is
        // created.
        SaveLoad.Load();
        Assert.False(File.Exists(Path.Combine(UnityEngine.Application.persistentDataPath, "savegame.dat")));
        Assert.Equal(7, Player.Money());
    }

    [Fact]
    public void JobsClimbToTheirSeventhLevel()
    {
        Game.Start();
        ItemWorkpieces.GiveItemByID("Job_programmer_level1");
        // Energy is topped up before every turn; after 40 turns the job is expected to have
        // climbed from level 1 to level 7.
        for (int day = 0; day < 40; day++)
        {
            Player.ChangeEnergy(100);
            ItemController.Instance.OnTurn();
        }
        Assert.Equal("Job_programmer_level7", ItemWorkpieces.GetItemFromGroup("Job_programmer").ID);

        ItemWorkpieces.GiveItemByID("Job_sport_level1");
        // The sport job climbs through Action_train rather than through turns, over the same 40
        // repetitions.
        for (int i = 0; i < 40; i++)
        {
            Player.ChangeEnergy(100);
            Game.Action("Action_train").OnDo();
        }
        Assert.Equal("Job_sport_level7", ItemWorkpieces.GetItemFromGroup("Job_sport").ID);
    }

    [Fact]
    public void StudiesGiveADegreeAndABrushAndEaselPaint()
    {
        Game.Start();
        Player.ChangeMoney(300);
        // 300 money is added before the university action, and four item turns later the degree is
        // expected.
        Game.Action("Action_university").OnDo();
        for (int day = 0; day < 4; day++)
            ItemController.Instance.OnTurn();
        Assert.True(ItemWorkpieces.Have("Item_university_degree"));

        // The order is brush, then easel, then paint; painting yields a first-level finished
        // picture.
        Game.Action("Action_buy_brush").OnDo();
        Game.Action("Action_buy_easel").OnDo();
        Game.Action("Action_paint").OnDo();
        Assert.True(ItemWorkpieces.Have("Item_picture_finished_level1"));
    }

    [Fact]
    public void EveryIDHasAStringInBothLanguages()
    {
        Game.Start();
        List<string> ids = new List<string>();
        ActionWorkpieces.GetAllActions().ForEach(a => ids.Add(a.ID));
        // Item and event IDs come from their save-data lists, so every item and event the save
        // knows about is checked.
        ItemWorkpieces.GetSaveData().ForEach(i => ids.Add(i.ID));
        EventWorkpieces.GetSaveData().ForEach(e => ids.Add(e.ID));
        ObjectiveWorkpieces.GetAllObjectives().ForEach(o => ids.Add(o.ID));
        AchievementWorkpieces.GetAllAchievements().ForEach(a => ids.Add(a.ID));
        // This description key has no content object of its own, so it is added by hand.
        ids.Add("Action_earn_dollar_desc");
        foreach (LanguageManager.Languages language in new[] { LanguageManager.Languages.English, LanguageManager.Languages.Russian })
        {
            LanguageManager.SetLanguage(language);
            foreach (string id in ids)
                Assert.True(LanguageManager.GetString(id) != id && !LanguageManager.GetString(id).Contains("$"), id);
        }
        // The achievement's event text must contain the achievement's own name.
        Assert.Contains(LanguageManager.GetString("Ach_brush_easel"), LanguageManager.GetString("Event_ach_brush_easel"));
    }
}
