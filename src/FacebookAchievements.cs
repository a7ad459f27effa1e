/// <summary>
/// Typed JSON nodes for an achievements response: a root data array whose entries hold
/// data.achievement.url.
/// </summary>
public class FacebookAchievementsJSONAchievementNode : JSONNode {
	public string url;
}

public class FacebookAchievementsJSONDataNode : JSONNode {
	public FacebookAchievementsJSONAchievementNode achievement;
}

public class FacebookAchievementsJSONDataListNode : JSONNode {
	public FacebookAchievementsJSONDataNode data;
}

public class FacebookAchievementsJSONRootNode : JSONNode {
	public FacebookAchievementsJSONDataListNode[] data;
}
