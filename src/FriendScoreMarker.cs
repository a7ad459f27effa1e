/*
 * Shows during a run the next friend whose high score is ahead of the player, and when the
 * player's score reaches it, dispatches an overtake event, plays the out animation and moves on.
 * Friends come either from Facebook or from the general social platform and are sorted by
 * leaderboard high score once, then cached. SetNextGameUser and PassCurrentGameUser start each
 * other as coroutines until no friend qualifies, at which point the marker hides itself. Disabling
 * stops the chain and forgets the current friend.
 */
using System;
using System.Collections;
using UnityEngine;
using Social;

public class FriendScoreMarker : MonoBehaviour	
{
	public UILabel nameLabel;
	public UILabel scoreLabel;
	public GameObject profileImageGameObject;
	
	public GameUser gameUser;
	
	/// <summary>
	/// Built on first access and kept for this object's lifetime, so later changes to friend lists
	/// are not picked up.
	/// </summary>
	GameUser[] _sortedFriends;
	
	PlayerPortrait playerPortrait;
	
	void Awake()
	{
		playerPortrait = GetComponentInChildren<PlayerPortrait>();
	}
	
	public GameUser[] sortedFriends
	{
		get
		{
			if (_sortedFriends == null)
			{
				string facebookType = "facebook";
				// With no group option set, Facebook friends are used whenever the Facebook user
				// has any; any other option value selects the general platform's list.
				string friendMarkerGroup = Utils.PrefUtils.GetGroupOption("friendmarker", null);
				if (friendMarkerGroup == null && MainController.instance.facebookSocialPlatformManager.localGameUser.friends.Count > 0)
				{
					friendMarkerGroup = facebookType;
				}
				bool showOnlyFacebookFriends = friendMarkerGroup == facebookType;
				
				_sortedFriends = showOnlyFacebookFriends ? MainController.instance.facebookSocialPlatformManager.localGameUser.friends.ToArray() : MainController.instance.socialPlatformManager.localGameUser.friends.ToArray();
				
				Array.Sort(_sortedFriends, (x, y) => { return Utils.ArrayUtils.ComparerLowToHigh(x.GetHighScore(MainController.instance.distanceRunLeaderboardDescription), y.GetHighScore(MainController.instance.distanceRunLeaderboardDescription)); } );
			}
			
			return _sortedFriends;
		}
	}
	
	void OnEnable()
	{
		StartCoroutine(SetNextGameUser());
	}
	
	void OnDisable()
	{
		StopAllCoroutines();
		// Cleared so that enabling again starts the search from the first friend.
		gameUser = null;
		if (animation != null)
		{
			animation.Stop();
		}
	}
	
	IEnumerator PassCurrentGameUser()
	{
		if (animation != null)
		{
			animation.Play("out");
			yield return StartCoroutine(WaitForAnimationToFinish());
		}
		
		StartCoroutine(SetNextGameUser());
	}
	
	IEnumerator WaitForAnimationToFinish()
	{
		if (animation != null)
		{
			while (animation.isPlaying)
			{
				yield return null;
			}
		}
	}
	
	IEnumerator SetNextGameUser()
	{
		gameUser = GetNextValidGameUser();
		
		if (gameUser != null)
		{
			nameLabel.text = gameUser.name;
			scoreLabel.text = Mathf.FloorToInt(gameUser.GetHighScore(MainController.instance.distanceRunLeaderboardDescription)) + "m";
			playerPortrait.SetGameUser(gameUser);

			if (animation != null)
			{
				animation.Play("in");
			}

			yield return StartCoroutine(WaitForAnimationToFinish());
			
			// Polls at each frame end until the run's score reaches this friend's high score.
			while (MainGame.instance.score < gameUser.GetHighScore(MainController.instance.distanceRunLeaderboardDescription))
			{
				yield return new WaitForEndOfFrame();
			}
			
			GameEvents.OvertakeFriendScoreEvent.Dispatch(MainController.instance.gameEventDispatcher, gameUser);
			
			// A new coroutine is started rather than yielded to, so this one ends and the chain
			// never nests deeper.
			StartCoroutine(PassCurrentGameUser());
		}
		else
		{
			gameObject.SetActive(false);
		}
	}

	GameUser GetNextValidGameUser()
	{
		int nextIndex = 0;
		
		if (gameUser != null)
		{
			// Resumes at the current friend, which is tested again; once overtaken it fails the
			// 50-point margin and is skipped.
			nextIndex = Array.IndexOf(sortedFriends, gameUser);
		}
		
		float score = 0;
		
		if (MainGame.instance != null)
		{
			score = MainGame.instance.score;
		}
		
		for (; nextIndex < sortedFriends.Length; nextIndex++)
		{
			GameUser friend = sortedFriends[nextIndex];
			
			float gameUserScore = friend.GetHighScore(MainController.instance.distanceRunLeaderboardDescription);
			
			// A friend qualifies with at least 500 and at least 50 above the current score: e.g.
			// at score 600, a 640 friend is skipped and a 700 friend is picked.
			if (gameUserScore >= 500f && gameUserScore >= score + 50f)
			{
				return friend;
			}
		}

		return null;
	}

	public bool ShouldBeVisible()
	{
		// Calling this also builds the sorted friend cache if it is not built yet.
		return Prefs.GetBool("friendmarker", false) && GetNextValidGameUser() != null && !MainGame.instance.IsInTutorial();
	}
	
	public void UpdateVisibility()
	{
		gameObject.SetActive(ShouldBeVisible());
	}
}
