/*
 * Base class for platform-specific social services. It owns the local user, the remote
 * achievements, the registered leaderboards with a matching list of ready flags, and a queue of
 * score reporters. Subclasses authenticate and then call OnAuthenticated, which fills in the user,
 * starts loading achievements, friends and leaderboards, and sets ready. Each OnLeaderboardLoaded
 * marks its leaderboard ready and retries every queued report. ReportScore reuses or replaces the
 * queued reporter for a leaderboard and sends it only once that leaderboard is ready.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Achievements;
using System.IO;

namespace Social {
    public abstract class SocialPlatformManager {

        public RemoteAchievements remoteAchievements;
        public LocalGameUser localGameUser;
        private bool _ready = false;

        /// Event handlers
        public event Action<bool> authenticated;
        public event Action<bool> remoteAchievementsLoaded;
        public event Action<bool> friendsLoaded;
        public event Action<SocialPlatformManager, LeaderboardDescription, bool> leaderboardLoaded;

        /// <summary>
        /// Kept in step by index with leaderboardsReady. RegisterLeaderboard appends to both lists,
        /// so index i in one matches index i in the other.
        /// </summary>
        protected List<LeaderboardDescription> leaderboards = new List<LeaderboardDescription> ();
        List<bool> leaderboardsReady = new List<bool> ();

        /// <summary>
        /// Reporters that are waiting to be sent or are in transit. The list is restored from save
        /// data and cleared when a different uid signs in.
        /// </summary>
        List<GameScoreReporter> gameScoreReporters = new List<GameScoreReporter> ();

        public static SocialPlatformManager CreateDefaultSocialPlatformManager() {
            // The default is always the offline manager.
            return new NullSocialPlatformManager ();
        }

        public SocialPlatformManager () {
            localGameUser = new LocalGameUser ();
            // The abstract factory is called from the base constructor, so a subclass override
            // runs before the subclass's own constructor body. It must not depend on anything that
            // body sets up.
            remoteAchievements = CreateRemoteAchievements();
        }

		abstract protected RemoteAchievements CreateRemoteAchievements();

        /// <summary>
        /// New leaderboards start as not ready. Platform subclasses only request the leaderboards
        /// that are registered when LoadLeaderboards runs.
        /// </summary>
        public void RegisterLeaderboard (LeaderboardDescription leaderboardDescription) {
            leaderboards.Add (leaderboardDescription);
            leaderboardsReady.Add (false);
        }

        public LeaderboardDescription FindLeaderboard (string id) {
            foreach (LeaderboardDescription leaderboard in leaderboards) {
                // Compares the string form of the id because platform callbacks pass ids as
                // strings. Returns null for an unknown id.
                if (leaderboard.id.ToString () == id) {
                    return leaderboard;
                }
            }
            return null;
        }

		virtual public void Authenticate () {
	    }

		virtual public void ShowAchievementsUI() {
		}

		virtual public void ShowLeaderboardUI() {
		}

		virtual public bool SupportLeaderboardUI() {
			return false;
		}

		virtual public bool SupportAchievementsUI() {
			return false;
		}

		virtual public void LoadFriends() {
		}

		virtual public void LoadLeaderboards() {
		}

		virtual protected void PopulateLocalGameUser (LocalGameUser localGameUser) {

		}
        
        /// <summary>
        /// Becomes true only after a successful OnAuthenticated and is never reset in this class.
        /// </summary>
        virtual public bool ready {
            get {
                return _ready;
            }
        }
			
		protected void OnAuthenticated (bool success) {
            if (success) {
                // ReadSaveData restores the saved uid, so reporters saved under another account
                // are discarded here. An empty previous uid keeps all reporters.
                string previousUid = localGameUser.uid;
                PopulateLocalGameUser (localGameUser);
                if (!String.IsNullOrEmpty (previousUid) && previousUid != localGameUser.uid) {
                    // uid changed, throw away score reporters
                    gameScoreReporters.Clear ();
                }
				// The handler detaches itself after its first call, so each load attaches it
				// again.
				remoteAchievements.achievementsLoaded += OnRemoteAchievementsLoaded;
				remoteAchievements.LoadAchievements(localGameUser.uid);

                LoadFriends ();
                LoadLeaderboards ();
                _ready = true;
            }
            // Raised for success and failure alike.
            if (authenticated != null) {
                authenticated (success);
            }
        }

		protected void OnRemoteAchievementsLoaded (bool success, RemoteAchievements remoteAchievements) {
            remoteAchievements.achievementsLoaded -= OnRemoteAchievementsLoaded;
            if (remoteAchievementsLoaded != null) {
                remoteAchievementsLoaded (success);
                // The event is cleared after it fires, so subscribers get one notification and
                // must subscribe again to hear about a later load.
                remoteAchievementsLoaded = null;
            }
        }

        protected void OnFriendsLoaded (bool success) {
            if (friendsLoaded != null) {
                friendsLoaded (success);
            }
        }
			
		protected void OnLeaderboardLoaded (LeaderboardDescription leaderboardDescription, bool success) {
            int leaderboardIndex = leaderboards.IndexOf (leaderboardDescription);
            // A leaderboard that was never registered gets no ready flag, but the loaded event is
            // still raised for it.
            if (leaderboardIndex != -1) {
                leaderboardsReady [leaderboardIndex] = success;
            }

            // Every loaded leaderboard triggers a retry of all queued reports. This sends scores
            // that were queued while the leaderboard was not ready.
            ReportUnreportedScores ();

            if (leaderboardLoaded != null) {
                leaderboardLoaded (this, leaderboardDescription, success);
            }
        }

        public bool IsLeaderboardReady (LeaderboardDescription leaderboardDescription) {
            int leaderboardIndex = leaderboards.IndexOf (leaderboardDescription);
            if (leaderboardIndex != -1) {
                return leaderboardsReady[leaderboardIndex];
            }
            // Unregistered leaderboards are never ready, so ReportScore only queues their scores.
            return false;
        }

        virtual protected GameScoreReporter CreateGameScoreReporter (float score, LeaderboardDescription leaderboard) {
            return null;
        }

        /// <summary>
        /// Without fixed-point support the score is floored, so 12.9 becomes 12. With it, the
        /// leaderboard's fixedPoints scaling is used instead.
        /// </summary>
        public long ConvertToReportableScore(float score, LeaderboardDescription leaderboard) {
            if (SupportsFixedPointScore()) {
                return leaderboard.ConvertToReportableScore(score);
            }
            // round to integer
            return Mathf.FloorToInt(score);
        }

		public void ReportScoreIfBest (float score, LeaderboardDescription leaderboard) {
            // Scores are compared in submitted units, so a gain too small to change the integer is
            // not sent. Without fixed point, 12.9 against a stored 12.2 gives 12 against 12, and
            // nothing is reported.
            if (ConvertToReportableScore (score, leaderboard) > ConvertToReportableScore (localGameUser.GetHighScore (leaderboard), leaderboard)) {
                ReportScore (score, leaderboard);
            }
        }

		public void ReportScore (float score, LeaderboardDescription leaderboard) {
            // Looks for a queued reporter with the same leaderboard id.
            GameScoreReporter gameScoreReporter = GetGameScoreReporter (leaderboard);
            if (gameScoreReporter == null) {
                gameScoreReporter = CreateGameScoreReporter (score, leaderboard);
                gameScoreReporters.Add (gameScoreReporter);
            }
            else {
                // When a reporter already exists, a score that is lower or equal is dropped.
                if (score > gameScoreReporter.score) {
                    if (gameScoreReporter.inTransit) {
                        // create second reporter for higher score and allow both to proceed
                        gameScoreReporters.Remove (gameScoreReporter);
                        gameScoreReporter = CreateGameScoreReporter (score, leaderboard);
                        gameScoreReporters.Add (gameScoreReporter);
                    }
                    else {
                        // An idle reporter simply takes the higher score, so several improvements
                        // merge into a single submission.
                        gameScoreReporter.score = score;
                    }
                }
            }
            // report immediately if possible, otherwise will be reported when leaderboard is ready
            if (gameScoreReporter != null && !gameScoreReporter.inTransit && IsLeaderboardReady (leaderboard)) {
                // Not sent while in transit or while the leaderboard is not ready.
                // ReportUnreportedScores picks it up later.
                gameScoreReporter.Report ();
            }
        }

        public void ReportUnreportedScores() {
            // Walks the list backwards because Report can finish synchronously, as
            // NullGameScoreReporter does, and remove entry i. Entries below i keep their indexes.
            for (int i = gameScoreReporters.Count - 1; i >= 0; i--) {
                GameScoreReporter gameScoreReporter = gameScoreReporters [i];
                if (!gameScoreReporter.inTransit && IsLeaderboardReady (gameScoreReporter.leaderboard)) {
                    gameScoreReporter.Report ();
                }
            }
        }

        public void OnGameScoreReporterSuccess(GameScoreReporter reporter) {
            gameScoreReporters.Remove(reporter);
        }

        GameScoreReporter GetGameScoreReporter (LeaderboardDescription leaderboard) {
            foreach (GameScoreReporter reporter in gameScoreReporters) {
                // Matches by id rather than by reference, so a reporter holding a different
                // description object for the same leaderboard still matches.
                if (reporter.leaderboard.id == leaderboard.id) {
                    return reporter;
                }
            }
            return null;
        }

		/// <summary>
		/// Subclasses return true to submit scores scaled by each leaderboard's fixedPoints.
		/// </summary>
		public virtual bool SupportsFixedPointScore() {
			return false;
		}

        public void WriteSaveData(BinaryWriter writer) {
            // The layout is the uid string, the reporter count as an Int32, then each reporter's
            // score and leaderboard. ReadSaveData reads the fields back in the same order.
            writer.Write (localGameUser.uid);
            writer.Write (gameScoreReporters.Count);
            foreach (GameScoreReporter gameScoreReporter in gameScoreReporters) {
                gameScoreReporter.WriteSaveData (writer);
            }
        }

        public void ReadSaveData(BinaryReader reader) {
            // Restores the uid so OnAuthenticated can compare it with the player who signs in
            // next.
            localGameUser.uid = reader.ReadString ();
            int gameScoreReporterCount = reader.ReadInt32 ();
            for (int i = 0; i < gameScoreReporterCount; i++) {
                // Each reporter is built through the subclass factory with score 0 and no
                // leaderboard, then overwritten from the stream.
                GameScoreReporter gameScoreReporter = CreateGameScoreReporter (0, null);
                gameScoreReporter.ReadSaveData (reader);
                gameScoreReporters.Add (gameScoreReporter);
            }
        }
    }
}
