/*
 * Connects the shared social-platform manager to the AGS game-services client. Authenticate
 * initialises the service if needed and then requests the local player. The ready, not-ready,
 * player-received and player-failed handlers all lead into OnInitCompleted, which detaches every
 * handler and reports the outcome to the base class. LoadLeaderboards asks for the local player's
 * score on each registered leaderboard and counts the replies, detaching its handlers once every
 * leaderboard has answered. The overlays open only while the service reports ready, and score
 * submission is handed to a GameCircleGameScoreReporter.
 */
using UnityEngine;
using System;
using Achievements;

namespace Social {
public class GameCircleSocialPlatformManager : SocialPlatformManager {

    /// <summary>
    /// Static, so it is shared by all instances. It is set while AGSClient.Init is pending and
    /// cleared by either the ready handler or the not-ready handler.
    /// </summary>
    public static bool initialising = false;
    /// <summary>
    /// Number of score replies, successes and failures alike, received since the last
    /// LoadLeaderboards call.
    /// </summary>
    int loadedLeaderboardCount = 0;

    public GameCircleSocialPlatformManager() {

        // Each manager instance creates a scene object that carries a GameCircleManager component.
        GameObject gameObject = new GameObject ("AmazonGameCircleManager");
        gameObject.AddComponent<GameCircleManager> ();
    }

    public override void Authenticate() {
        if (!AGSClient.IsServiceReady ()) {
			
	        // The handlers are attached before Init is called, so the outcome events that
	        // initialisation raises reach them.
	        AGSClient.ServiceReadyEvent += OnServiceReadyEvent;
	        AGSClient.ServiceNotReadyEvent += OnServiceNotReadyEvent;
			initialising = true;
			AGSClient.Init(true, true, false);
		}
		else {

			// The service is already up, so initialisation is skipped and the code goes straight
			// to requesting the local player.
			OnServiceReadyEvent();
		}
	}

    private void OnServiceReadyEvent () {
        initialising = false;
        // OnInitCompleted detaches these handlers again later. In C#, removing a handler that is
        // not attached does nothing.
        AGSClient.ServiceReadyEvent -= OnServiceReadyEvent;
        AGSClient.ServiceNotReadyEvent -= OnServiceNotReadyEvent;

        // The player handlers are attached before the request is made, so the reply is caught.
        AGSPlayerClient.PlayerReceivedEvent += OnPlayerReceivedEvent;
        AGSPlayerClient.PlayerFailedEvent += OnPlayerFailedEvent;
        AGSPlayerClient.RequestLocalPlayer ();
    }

    private void OnServiceNotReadyEvent (string errorString) {
        initialising = false;
        OnInitCompleted (false);
    }

    private void OnPlayerReceivedEvent (AGSPlayer player) {
        localGameUser.name = player.alias;
        localGameUser.uid = player.playerId;
        OnInitCompleted (true);
    }

    private void OnPlayerFailedEvent (string message) {
        // A failed player lookup still counts as a successful sign-in, with both name and uid set
        // to "hidden".
        localGameUser.name = "hidden";
        localGameUser.uid = "hidden";
        OnInitCompleted (true);
    }

    private void OnInitCompleted (bool success) {
        // Detaches the handlers from both phases, so a later Authenticate call starts with no
        // stale subscriptions.
        AGSClient.ServiceReadyEvent -= OnServiceReadyEvent;
        AGSClient.ServiceNotReadyEvent -= OnServiceNotReadyEvent;
        AGSPlayerClient.PlayerReceivedEvent -= OnPlayerReceivedEvent;
        AGSPlayerClient.PlayerFailedEvent -= OnPlayerFailedEvent;
        OnAuthenticated (success);
    }

    public override void LoadFriends() {
		// getting friends not supported yet

		OnFriendsLoaded(true);
	}

    public override void LoadLeaderboards() {
        AGSLeaderboardsClient.RequestLocalPlayerScoreSucceededEvent += OnRequestLocalPlayerScoreSucceeded;
        AGSLeaderboardsClient.RequestLocalPlayerScoreFailedEvent += OnRequestLocalPlayerScoreFailed;
        // The count restarts for each load round. OnLoadLeaderboardCompleted compares it with the
        // number of registered leaderboards.
        loadedLeaderboardCount = 0;
		foreach (LeaderboardDescription leaderboard in leaderboards ) {
            AGSLeaderboardsClient.RequestLocalPlayerScore (leaderboard.id.ToString (), LeaderboardScope.GlobalAllTime);
		}	
	}

    private void OnRequestLocalPlayerScoreSucceeded (string leaderboardId, int rank, long score) {
        LeaderboardDescription leaderboard = FindLeaderboard (leaderboardId);
        // The long reported by the service is converted directly to a float and stored as the
        // local high score.
        localGameUser.SetHighScore (leaderboard, Convert.ToSingle (score));
        OnLoadLeaderboardCompleted (leaderboard);
    }

    private void OnRequestLocalPlayerScoreFailed (string leaderboardId, string message)  {
        LeaderboardDescription leaderboard = FindLeaderboard (leaderboardId);
        // A failed request still counts toward completion, so the counter can reach the
        // leaderboard total.
        OnLoadLeaderboardCompleted (leaderboard);
    }

    private void OnLoadLeaderboardCompleted (LeaderboardDescription leaderboard) {   
        // Success and failure replies both mark the leaderboard as loaded with success true.
        // Either way, the base class makes it ready and flushes any queued scores for it.
        OnLeaderboardLoaded (leaderboard, true);
        loadedLeaderboardCount++;
        // With three leaderboards, for example, the handlers stay attached until the third reply
        // arrives, whichever way it turns out.
        if (loadedLeaderboardCount >= leaderboards.Count) {
            AGSLeaderboardsClient.RequestLocalPlayerScoreSucceededEvent -= OnRequestLocalPlayerScoreSucceeded;
            AGSLeaderboardsClient.RequestLocalPlayerScoreFailedEvent -= OnRequestLocalPlayerScoreFailed;
        }
    }

	override protected RemoteAchievements CreateRemoteAchievements() {
        return new GameCircleRemoteAchievements ();
    }

    public override void ShowAchievementsUI() {
        // When the service is not ready the call does nothing, with no error.
        if (AGSClient.IsServiceReady ()) {
            AGSAchievementsClient.ShowAchievementsOverlay ();
        }
    }

    public override void ShowLeaderboardUI() {
        if (AGSClient.IsServiceReady ()) {
            AGSLeaderboardsClient.ShowLeaderboardsOverlay ();
        }
    }

	public override bool SupportAchievementsUI() {
		return true;
	}

	public override bool SupportLeaderboardUI() {
		return true;
	}

    override protected GameScoreReporter CreateGameScoreReporter (float score, LeaderboardDescription leaderboard) {
        return new GameCircleGameScoreReporter (score, leaderboard, this);
    }
}
}
