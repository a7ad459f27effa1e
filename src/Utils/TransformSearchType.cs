namespace Utils
{
	/// <summary>
	/// Whether a search by name looks at the object itself as well as its descendants.
	/// </summary>
	public enum TransformSearchType
	{
		SelfAndDescendants,
		DescendantsOnly
	}
}
