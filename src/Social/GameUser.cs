/*
 * Represents a player: name, uid, high scores per leaderboard and a profile image. High scores are
 * keyed by leaderboard id, and 0 is returned when none is stored. LoadProfileImage raises
 * profileImageLoaded at once if the texture is already present. Otherwise it downloads the image
 * from profileImageUrl in a coroutine and raises the event only if the download succeeds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace Social {
	public class GameUser {
		public string name;

		public Texture2D profileImage;
        public string profileImageUrl;
        /// Id that uniquely identifies the user
        public string uid = String.Empty;
        /// High scores for this user, per leaderboard
        public Dictionary<int, float> highScores = new Dictionary<int, float>();

        /// <summary>
        /// Overwrites the stored value without comparing. Callers check first when they only want
        /// to keep a better score.
        /// </summary>
        public void SetHighScore (LeaderboardDescription leaderboard, float score) {
            highScores[leaderboard.id] = score;
        }

        public bool HasHighScore (LeaderboardDescription leaderboard) {
            return highScores.ContainsKey (leaderboard.id);
        }

        public float GetHighScore(LeaderboardDescription leaderboard) {
            if (HasHighScore (leaderboard)) {
                return highScores[leaderboard.id];
            }
            // A missing entry reads as 0, so any positive score counts as an improvement.
            return 0;
        }

        public void LoadProfileImage () {
            if (profileImage != null) {
                OnProfileImageLoaded ();
            }
            else if (profileImageUrl != null) {
                // GameUser is not a MonoBehaviour and cannot start a coroutine itself, so it
                // borrows MainController.instance to run one.
                MainController.instance.StartCoroutine (DoLoadImage (profileImageUrl));
            }
        }

        IEnumerator DoLoadImage (string url) {
            WWW www = new WWW (url);
            yield return www;
            // After a download error the event is not raised and profileImage stays null.
            if (www.error == null) {
                profileImage = www.texture;
                OnProfileImageLoaded ();
            }
            www.Dispose ();
        }

        public event Action<GameUser> profileImageLoaded;

        void OnProfileImageLoaded () {
            if (profileImageLoaded != null) {
                profileImageLoaded (this);
            }
        }

        public bool HasProfileImage() {
            // Also true when only a URL is known and the image has not been downloaded yet.
            return (this.profileImage != null || profileImageUrl != null);
        }
    }
}
