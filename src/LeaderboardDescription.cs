/*
 * Parses a leaderboard's name and decimal precision from XML, and converts between float game
 * scores and the scaled integers submitted to leaderboards.
 */
using UnityEngine;
using System.Xml;

public class LeaderboardDescription : Description {

	public int fixedPoints;

	public override void InitializeFromXml(XmlElement element) {
		base.InitializeFromXml (element);
		this.name = ParseStringFromChildXmlElement(element, "name");
		this.fixedPoints = ParseIntXmlAttribute(element, "fixedPoints");
	}

	/// <summary>
	/// Scales by 10 to the power fixedPoints and floors the result. With fixedPoints 2, a score of
	/// 12.345 becomes 1234.
	/// </summary>
	public long ConvertToReportableScore(float score) {
		return Mathf.FloorToInt (score * Mathf.Pow (10, fixedPoints));
	}

	public float ConvertFromReportedScore(long reportedScore) {
		return reportedScore / Mathf.Pow (10, fixedPoints);
	}
}
