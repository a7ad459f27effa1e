/*
 * Keeps the running state of one game's generated track: the last 50 section descriptions, the
 * total path length, the newest section's end point, and the path distances where certain features
 * last appeared. Adding a section updates all of these together. The DistanceFrom methods measure
 * from the track's end back to those markers. The player's travelled distance is kept apart and
 * recomputed from the owning MainGame's current section.
 */
using System.Collections.Generic;
using TrackSections;
using UnityEngine;

public class LevelContext {
	private const int MAX_TRACK_SECTION_HISTORY_SIZE = 50;
	
	private MainGame _main;
	private List<TrackSectionDescription> trackSectionDescriptionHistory;
	/// <summary>
	/// Starts at the origin with no rotation until the first section is added.
	/// </summary>
	public DirectionalPoint3 lastTrackSectionEndPoint = new DirectionalPoint3( Vector3.zero, Quaternion.identity );
	public float totalTrackLength = 0;
	
	public int friendMarkerIndex = 0;
	
	public float lastPowerupDistance = 0;
	public float lastStartEdgeDistance = 0;
	public float lastModeStartDistance = 0;
	public float lastModeEndDistance = 0;

	private float _distanceTravelled;
	
	public LevelContext( MainGame main, float distanceTravelled ){
		_main = main;
		_distanceTravelled = distanceTravelled;
		trackSectionDescriptionHistory = new List<TrackSectionDescription>();
	}
	
	public MainGame main{
		get{ return _main; }
	}
	
	/// <summary>
	/// Height is the y of the newest section's end point, not the player's.
	/// </summary>
	public float GetLevelHeight(){
		return lastTrackSectionEndPoint.position.y;
	}
	
	public TrackSection GetCurrentTrackSection(){
		return main.currentTrackSection;
	}
	
	public int GetTrackSectionHistoryLength(){
		return trackSectionDescriptionHistory.Count;
	}
	
	public MonsterController GetPlayerController(){
		return main.playerController;
	}
	
	public LocalPlayer GetLocalPlayer(){
		return MainController.instance.localPlayer;
	}
	
	public TrackSectionDescription GetLastTrackSectionDescription(){
		if( trackSectionDescriptionHistory.Count > 0 ){
			return trackSectionDescriptionHistory[ trackSectionDescriptionHistory.Count - 1 ];
		}
		return null;
	}
	      
	public void AddTrackSectionDescriptionToHistory( TrackSection trackSection ){
		// Trims the oldest entries so that the count is exactly 50 after the Add. For example, 50
		// entries lose 50 - 50 + 1 = 1, leaving 49, and the Add brings the count back to 50.
		if( trackSectionDescriptionHistory.Count >= MAX_TRACK_SECTION_HISTORY_SIZE ){
			trackSectionDescriptionHistory.RemoveRange( 0, trackSectionDescriptionHistory.Count - MAX_TRACK_SECTION_HISTORY_SIZE + 1 );
		}
		trackSectionDescriptionHistory.Add( trackSection.trackSectionDescription );
		// Example: a section starting at 120 with a path length of 30 gives a total of 150.
		totalTrackLength = trackSection.totalPreviousPathLength + trackSection.GetPathLength();
		lastTrackSectionEndPoint = trackSection.endPoint;
		
		// Powerup and mode-end markers record where the section ends, while start-edge and
		// mode-start markers record where it begins.
		if( trackSection.ContainsPowerup() ) {
			lastPowerupDistance = totalTrackLength;
		}
		if( trackSection.trackSectionDescription.hasStartEdge ) {
			lastStartEdgeDistance = trackSection.totalPreviousPathLength;
		}
		if( trackSection.trackSectionDescription.modeStart ) {
			lastModeStartDistance = trackSection.totalPreviousPathLength;
		}
		if( trackSection.trackSectionDescription.modeEnd ) {
			lastModeEndDistance = totalTrackLength;
		}
	}
	
	/// <summary>
	/// Counts back from the newest section and stops at the first one with an end edge, which is
	/// not counted. History [E, A, B] gives 2, and a newest section with an end edge gives 0. If
	/// none has one, the whole history length is returned, at most 50.
	/// </summary>
	public int GetTrackSectionCountSincePreviousEndEdge(){
		int counter = 0;
		for( int i = trackSectionDescriptionHistory.Count - 1; i >= 0; i-- ){
			TrackSectionDescription trackSectionDescription = trackSectionDescriptionHistory[ i ];
			if( trackSectionDescription.hasEndEdge ){
				break;
			}
			counter++;
		}
		return counter;
	}
	
	/// <summary>
	/// Matches by reference and does not count the match itself. If the description is not found,
	/// the whole history length is returned.
	/// </summary>
	public int GetTrackSectionCountSinceTrackSectionDescription( TrackSectionDescription trackSectionDescription ){
		int counter = 0;
		for( int i = trackSectionDescriptionHistory.Count - 1; i >= 0; i-- ){
			if( trackSectionDescription == trackSectionDescriptionHistory[ i ] ){
				break;
			}
			counter++;
		}
		return counter;
	}
	
	public void ResetPlayerPositionOnTrackPath( Vector3 resetPosition ){
		SetNewPlayerPosition( resetPosition );
	}
	
	/// <summary>
	/// Distance comes from the current section's own measure of the position, replacing the value
	/// given at construction.
	/// </summary>
	public void SetNewPlayerPosition( Vector3 newPosition ){
		_distanceTravelled = GetCurrentTrackSection().GetTotalDistanceTravelled( newPosition );
	}
	
	public float distanceTravelled{
		get{ return _distanceTravelled; }
	}

	/// <summary>
	/// Each distance runs from the end of the newest section, not from the player. While a marker
	/// is still 0, the result is the full track length.
	/// </summary>
	public float DistanceFromLastPowerup(){ return totalTrackLength - lastPowerupDistance; }
	public float DistanceFromLastStartEdge(){ return totalTrackLength - lastStartEdgeDistance; }
	public float DistanceFromLastModeStart(){ return totalTrackLength - lastModeStartDistance; }
	public float DistanceFromLastModeEnd(){ return totalTrackLength - lastModeEndDistance; }
}
