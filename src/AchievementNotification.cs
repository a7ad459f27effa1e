/*
 * Shows a pop-up for each completed achievement, one at a time. Start subscribes to the
 * achievement manager's completion event, then hides the object. Each reported description is
 * queued, and a coroutine fills the labels and icon, slides the object to targetY, holds it there,
 * and slides it back. It then shows the next queued entry, or hides the object when the queue is
 * empty. The list is both the queue and the "already showing" flag: its first item is the one on
 * screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Achievements.Descriptions;
using Utils;

public class AchievementNotification : MonoBehaviour
{
    public float targetY;

    public UILabel nameLabel;
    public UILabel descriptionLabel;
    public UISprite iconSprite;

    Transform cachedTransform;
    Vector3 defaultLocalPosition;

    /// <summary>
    /// Entry 0 is the notification being shown; later entries wait their turn.
    /// </summary>
    public List<AchievementDescription> achievementDescriptionQueue = new List<AchievementDescription>();

    void Start()
    {
        MainController.instance.achievementManager.achievementCompleted += OnAchievementCompleted;

        cachedTransform = transform;
        // The resting position is captured before the object is deactivated, so every slide-out
        // returns here.
        defaultLocalPosition = cachedTransform.localPosition;

        gameObject.SetActive(false);
    }

    void OnAchievementCompleted(AchievementDescription achievementDescription)
    {
        AddCompletedAChievement(achievementDescription);
    }

    public void AddCompletedAChievement(AchievementDescription achievementDescription)
    {
        // Activated before StartCoroutine because Unity cannot start a coroutine on an inactive
        // object.
        gameObject.SetActive(true);

        achievementDescriptionQueue.Add(achievementDescription);

        // A count of one means nothing was showing, so a coroutine starts; otherwise the running
        // coroutine picks this entry up when it finishes.
        if (achievementDescriptionQueue.Count == 1)
        {
            StartCoroutine(ShowAchievement(achievementDescription));
        }
    }

    IEnumerator ShowAchievement(AchievementDescription achievementDescription)
    {
        nameLabel.text = LocalizationUtils.Get(achievementDescription.title);
        descriptionLabel.text = LocalizationUtils.Get(achievementDescription.achievedDescription);
        iconSprite.spriteName = achievementDescription.iconName;

        Vector3 targetLocalPosition = defaultLocalPosition;
        targetLocalPosition.y = targetY;

        // Slides in over 0.5 s, rests for about 1.0 s (the 1.5 s wait includes the slide), then
        // slides out over 0.5 s.
        iTween.MoveTo(gameObject, iTween.Hash("position", targetLocalPosition, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.easeOutQuart));

        yield return new WaitForSeconds(1.5f);

        iTween.MoveTo(gameObject, iTween.Hash("position", defaultLocalPosition, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.easeInQuart));

        yield return new WaitForSeconds(0.5f);

        // Remove drops the first matching item, so a description queued twice stays in the list
        // once and is shown again.
        achievementDescriptionQueue.Remove(achievementDescription);

        if (achievementDescriptionQueue.Count > 0)
        {
            StartCoroutine(ShowAchievement(achievementDescriptionQueue[0]));
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
