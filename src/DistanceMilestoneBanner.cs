/*
 * Plays a banner when the run distance crosses one of the preset distances or the next multiple of
 * the interval, by comparing each frame's distance with the previous frame's.
 */
using UnityEngine;

public class DistanceMilestoneBanner : MonoBehaviour
{
	public int distanceInterval = 1000;
	public int[] presetDistances;

	public UILabel distanceLabel;

	float prevDistance;
	int nextIntervalDistance;
	
	void Start()
	{
		nextIntervalDistance = distanceInterval;
	}
	
	// Update is called once per frame
	void Update()
	{
		float currentDistance = MainGame.instance.distance;

		for(int i = 0, c = presetDistances.Length; i < c; i++)
		{
			CheckAndShowMilestone(presetDistances[i], currentDistance);
		}

		if (CheckAndShowMilestone(nextIntervalDistance, currentDistance))
		{
			nextIntervalDistance += distanceInterval;
		}

		prevDistance = currentDistance;
	}

	public bool CheckAndShowMilestone(int milestone, float currentDistance)
	{
		// A milestone fires only on the frame the distance moves past it: e.g. prev 990 and
		// current 1003 fires 1000, and the next frame prev is 1003, so 1000 does not fire again.
		if (milestone > prevDistance && milestone <= currentDistance)
		{
			ShowDistance(milestone);
			return true;
		}

		return false;
	}

	public void ShowDistance(int distance)
	{
		// During the tutorial the milestone still counts as passed, but nothing is shown.
		if (!MainGame.instance.IsInTutorial())
		{
			distanceLabel.text = distance + Localization.instance.Get("m");
			animation.Play();
		}
	}
}
