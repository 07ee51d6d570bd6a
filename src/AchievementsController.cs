// ReSharper disable once CheckNamespace

using Life;
using UnityEngine;

/// <summary>
/// Reconciles the grid's children with the occurred achievements by matching each child's
/// GameObject name to an achievement ID.
/// </summary>
public class AchievementsController : MonoBehaviourSingleton<AchievementsController>
{
    [SerializeField] public GameObject prefab;
    [SerializeField] public GameObject grid;

    private void Start()
    {
        UpdateAchievementList();
    }

    /// <summary>
    /// Children whose name matches no current ID are destroyed, and a prefab copy is added for each
    /// ID that has no child of that name, so repeated calls add no duplicates.
    /// </summary>
    public void UpdateAchievementList()
    {
        var achievementList = AchievementWorkpieces.GetOccuredAchievements();

        // Delete old achievements; Destroy is deferred, so no child is skipped while enumerating
        foreach (Transform child in grid.transform)
        {
            if (achievementList.Find(a => a.ID == child.gameObject.name) == null) Destroy(child.gameObject);
        }

        // Add new
        foreach (Achievement a in achievementList)
        {
            bool exist = false;
            foreach (Transform child in grid.transform)
            {
                if (child == null) continue;
                if (child.gameObject.name == a.ID)
                {
                    exist = true;
                    break;
                }
            }

            if (exist) continue;

            // Not exist - add new
            var go = NGUITools.AddChild(grid, prefab);
            // The label is filled from LanguageManager using the ID as key, and the new object is
            // named after the ID so later refreshes match it.
            var lbl = go.transform.FindChild("Text").GetComponent<UILabel>();
            lbl.text = LanguageManager.GetString(a.ID);
            go.name = a.ID;
        }
    }

    public void OnTurn()
    {
        // Achievements are checked before the list is rebuilt, so newly earned ones appear in this
        // same refresh.
        AchievementWorkpieces.DoCheckedAchievements();
        UpdateAchievementList();
    }
}
