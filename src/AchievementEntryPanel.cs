/*
 * Builds the achievement list by instantiating one entry per achievement under a UIGrid, using the
 * completed prefab for finished achievements. OnDisable destroys every entry. Start does the first
 * build and sets started, so OnEnable rebuilds only on later activations, when the list is empty
 * again.
 */
using UnityEngine;
using Achievements;
using Achievements.Descriptions;
using Utils;

public class AchievementEntryPanel : MonoBehaviour {
	public GameObject achievementEntryPrefab;
	public GameObject achievementCompleteEntryPrefab;
	
	private UIGrid achievementEntryGrid;
	private UIDraggablePanel achievementDraggablePanel;
	private bool started = false;

	private void Start() {
		achievementEntryGrid = GetComponentInChildren<UIGrid>();
        achievementDraggablePanel = GetComponent<UIDraggablePanel>();

        Refresh();
		started = true;
	}

    private void OnEnable() {
		if (started)
			Refresh();
		
        AnalyticsManager.LogScreen("Achievement Screen");
    }
	
    private void OnDisable() {
		// The true argument includes inactive entries, so hidden rows are destroyed too.
		AchievementEntry[] entries = GetComponentsInChildren<AchievementEntry>(true);
		foreach (AchievementEntry entry in entries)
			Destroy(entry.gameObject);
	}

    public void Refresh() {
        int i = 0;
        foreach (Achievement achievement in MainController.instance.achievementManager.achievements) {
            GameObject prefab = achievementEntryPrefab;
            if (achievement.IsCompleted())
                prefab = achievementCompleteEntryPrefab;
            
			GameObject achievementEntryGO = GameObjectUtils.InstantiateGameObject(prefab, achievementEntryGrid.transform);
			// Names entries 000, 001, 002 in achievement order; the grid sorts children by name.
			achievementEntryGO.name = (i++).ToString("D3");
           	AchievementEntry achievementEntry = achievementEntryGO.GetComponent<AchievementEntry>();
            achievementEntry.achievement = achievement;
        }

        // Runs after all entries are added, so the grid lays out the full list and the draggable
        // panel's scroll is reset to match.
        ResetPosition();
    }

	public void ResetPosition() {
		achievementEntryGrid.Reposition();
        achievementDraggablePanel.ResetPosition();
	}
}
