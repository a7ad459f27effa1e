/*
 * Forwards clicks to the owning menu, cast to FeedPostMenu, to try posting a feed story.
 */
using UnityEngine;

public class FeedPostButton : MenuElement {
    public FeedPostMenu feedPostMenu {
        get {
            return this.menuBase as FeedPostMenu;
        }
    }

    void OnClick()
    {
        this.feedPostMenu.TryPostFeed();
    }
}
