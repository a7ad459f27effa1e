namespace TrackSections {
	/// <summary>
	/// The kind of stretch a section belongs to; sections after a mode start keep its mode until a
	/// mode end.
	/// </summary>
	public enum TrackSectionMode {
		Normal
	}
}
