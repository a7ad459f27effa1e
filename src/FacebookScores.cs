/// <summary>
/// Typed JSON nodes for a scores response: a root data array of entries holding a score and a user,
/// whose picture node carries url and is_silhouette. FacebookAccess reuses the picture node.
/// </summary>
public class FacebookScoresJSONUserNode : JSONNode {
	public string id;
	public string first_name;
	public FacebookScoresJSONPictureNode picture;
}

public class FacebookScoresJSONDataListNode : JSONNode {
	public FacebookScoresJSONUserNode user;
	public int score;
}

public class FacebookScoresJSONPictureDataNode : JSONNode {
	public string url;
	public bool is_silhouette;
}

public class FacebookScoresJSONPictureNode : JSONNode {
	public FacebookScoresJSONPictureDataNode data;
}

public class FacebookScoresJSONRootNode : JSONNode {
	public FacebookScoresJSONDataListNode[] data;
}
