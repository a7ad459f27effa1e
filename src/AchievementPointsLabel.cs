/*
 * Shows the player's achievement points as "current/max" each time the label is enabled, setting
 * the pair as the "points" replacement before the localized lookup.
 */
using UnityEngine;
using Utils;

public class AchievementPointsLabel : MonoBehaviour {
    public UILabel label;

    void Awake() {
        label = GetComponent<UILabel>();
    }

    void OnEnable() {

        int currentPointTotal, maxPointTotal;
        MainController.instance.achievementManager.GetPoints(out currentPointTotal, out maxPointTotal);
        
		LocalizationUtils.SetReplacementText("points", currentPointTotal.ToString() + "/" + maxPointTotal.ToString());
        label.text = LocalizationUtils.Get("Achievement Points");

    }
}
