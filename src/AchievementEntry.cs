/*
 * Fills one achievement row from its data at start, then each frame shows or hides the row's
 * labels and sprites depending on whether the row overlaps the vertical clip band of the enclosing
 * UIPanel. Start runs Refresh first and only then caches the panel, its transform and the
 * collider, which LateUpdate needs. SetChildrenActive toggles the children as one group, and
 * nameLabel's active state stands for the whole group.
 */
using UnityEngine;
using Achievements;
using Achievements.Descriptions;
using Utils;

public class AchievementEntry : MonoBehaviour {
    public Achievement achievement;
    public UILabel nameLabel;
    public UILabel pointsLabel;
    public UILabel descriptionLabel;
    public UILabel completePercentageLabel;
    public UISprite iconSprite;
    public UISprite progressBarSprite;
    
    private UIPanel uiPanel;
    private Transform uiPanelTransform;
    private Collider cachedCollider;

    private void Start() {
        Refresh();

        uiPanel = GameObjectUtils.FindComponentInSelfAndParent<UIPanel>(gameObject);
        uiPanelTransform = uiPanel.transform;
        cachedCollider = collider;
    }

    private void Refresh() {
        if (achievement != null) {
            AchievementDescription description = achievement.description;
            nameLabel.text = LocalizationUtils.Get(description.title);
            // The point count is set as the "points" replacement before the lookup, so the
            // localized text can embed it.
            LocalizationUtils.SetReplacementText("points", description.points.ToString());
            pointsLabel.text = LocalizationUtils.Get("Achievement Points");

            if (completePercentageLabel != null) {
                // FloorToInt drops the fraction, so 66.7 shows as "66%".
                completePercentageLabel.text = Mathf.FloorToInt(achievement.percentCompleted) + "%";
            }

            if (progressBarSprite != null) {
                Vector2 progressBarSize = progressBarSprite.cachedTransform.localScale;
                // Scales the bar's X by percentCompleted/100 of its current scale; 40 percent of a
                // scale of 200 gives 80.
                progressBarSize.x = progressBarSize.x * achievement.percentCompleted / 100F;
                progressBarSprite.cachedTransform.localScale = progressBarSize;
            }

            if (achievement.IsCompleted()) {
                descriptionLabel.text = LocalizationUtils.Get(description.achievedDescription);
                iconSprite.spriteName = achievement.description.iconName;

            } else {
                descriptionLabel.text = LocalizationUtils.Get(description.unachievedDescription);
                iconSprite.spriteName = achievement.description.iconNameIncompleted;
            }

            iconSprite.MakePixelPerfect();
        }
    }
    
    private void LateUpdate() {
        Bounds bounds = cachedCollider.bounds;

        // The collider corners are moved into panel space so they can be compared with clipRange,
        // whose y is the clip centre and w its height.
        Vector3 minBounds = uiPanelTransform.InverseTransformPoint(bounds.min);
        Vector3 maxBounds = uiPanelTransform.InverseTransformPoint(bounds.max);

        // Example: clipRange y 0 and w 400 give a visible band from -200 to 200.
        float panelMinY = uiPanel.clipRange.y - uiPanel.clipRange.w / 2F;
        float panelMaxY = panelMinY + uiPanel.clipRange.w;

        // A row that overlaps the band at all stays shown; checking the current state first avoids
        // calling SetActive every frame.
        if (panelMinY < maxBounds.y && panelMaxY > minBounds.y) {
            if (!nameLabel.gameObject.activeSelf) {
                SetChildrenActive(true);
            }
            
        } else {
            if (nameLabel.gameObject.activeSelf) {
                SetChildrenActive(false);
            }
        }
    }

    private void SetChildrenActive(bool active) {
        nameLabel.gameObject.SetActive(active);
        pointsLabel.gameObject.SetActive(active);
        descriptionLabel.gameObject.SetActive(active);
        if (completePercentageLabel != null) {
            completePercentageLabel.gameObject.SetActive(active);
        }
        iconSprite.gameObject.SetActive(active);
        if (progressBarSprite != null) {
            progressBarSprite.gameObject.SetActive(active);
        }
    }
}
