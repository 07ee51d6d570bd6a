/*
 * Checks the scene after Game.Start: four action buttons, work paying +$10, the empty-items label,
 * the first objective and day 1, then a wait command reaching day 2.
 */
using Life;
using Xunit;

public class StartTests
{
    [Fact]
    public void SceneLoadsListsAreBuiltAndWaitAdvancesTheDay()
    {
        Game.Start();
        Assert.Equal(4, Game.Find("Panels/ActionsPanel/NoneView/View/Grid").GetComponentsInChildren<ActionButton>(false).Length);
        Assert.Equal("+$10", Game.Text("Panels/ActionsPanel/NoneView/View/Grid/Action_work/Money"));
        Assert.True(Game.Find("Panels/ItemsPanel/NoLabel").activeSelf);
        Assert.True(Game.Find("Panels/ObjectivesPanel/View/Grid/Objective_first_money").activeSelf);
        Assert.Equal("Day: 1", Game.Text("Stats/Day"));

        // Both the command's output and the Day label must report day 2.
        Assert.Contains("Day 2", Game.Run("wait 2.1"));
        Assert.Equal("Day: 2", Game.Text("Stats/Day"));
    }
}
