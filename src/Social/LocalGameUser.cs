/*
 * The signed-in player: a GameUser with a friends list. GetFriend searches that list in order by
 * uid and returns null when no friend matches.
 */
using System.Collections.Generic;

namespace Social {
	public class LocalGameUser: GameUser {
        public List<GameUser> friends = new List<GameUser>();

        public GameUser GetFriend (string id) {
            foreach (GameUser user in friends) {
                if (user.uid == id) {
                    return user;
                }
            }
            return null;
        }
	}
}
