namespace Requirements
{
	/// <summary>
	/// How a RequirementGroup combines its requirements.
	/// </summary>
	public enum RequirementGroupType
	{
		And,
		Or
	}
}
