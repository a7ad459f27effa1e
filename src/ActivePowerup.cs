/*
 * Base for timed powerup components, run as a per-frame state machine. The component starts
 * disabled. Restart resolves any linked upgrade, caches the duration and stamps the start time.
 * Update then moves from Starting to Normal to Ending, and Finish disables the component again.
 * Subclasses hook into UpdateStarting, UpdateNormal, UpdateEnding and Finish. For example, with
 * duration 3 and endingDuration 1, Ending begins after 2 seconds and Finish runs at 3.
 */
using UnityEngine;

public abstract class ActivePowerup : MonoBehaviour
{
	public Powerups.PowerupDescription powerupDescription;
	public PowerupAnimation powerupStartAnimation;

	public MonsterController playerController;

	protected Upgrades.Upgrade upgrade = null;

	protected State state = State.Starting;
	private float duration = 0;	// this is to cache the duration... can't call GetDuration in IsTimeToEnd repeatedly!
	public float endingDuration = 1;
	protected float startTime = 0;

	public virtual void Awake()
	{
		enabled = false;
	}
	
	public virtual void Restart()
	{
		state = State.Starting;

		if (powerupDescription.linkedUpgradeDescription != null) {
			upgrade = MainController.instance.localPlayer.GetUpgrade(powerupDescription.linkedUpgradeDescription);
		}

		duration = GetDuration ();
		Reset();
	}
	
	public virtual void Reset() {
		startTime = Time.time;
	}

	public virtual void StartEnding()
	{
		state = State.Ending;
	}

	/// <summary>
	/// A non-zero upgrade duration replaces the description's duration; zero keeps the
	/// description's value.
	/// </summary>
	private float GetDuration()
	{
		float ret = powerupDescription.duration;
		
		if(upgrade != null)
		{
			float upgradeDuration = upgrade.GetLatestDuration();
			if(upgradeDuration != 0)
			{
				ret = upgradeDuration;
			}
		}
		
		return ret;
	}
	
	protected virtual bool IsTimeToStartEnding()
	{
		// Permanent powerups never leave Normal. startTime does not move while the game is paused
		// or the player is dead, so that time still counts toward the duration.
		return !powerupDescription.IsPermanent() && (Time.time - startTime >= duration - endingDuration);
	}

	protected virtual bool IsTimeToEnd () {
		return (Time.time - startTime >= duration);
	}
	
	public void Update () {
		if (MainGame.instance.gamePaused) {
			return;
		}

		if (!playerController.IsDead()) {
			if (state == State.Starting) {
				UpdateStarting();
			} else if (state == State.Normal) {
				UpdateNormal();
				if (IsTimeToStartEnding ()) {
					StartEnding();
				}
			} else if (state == State.Ending) {
				UpdateEnding ();
				if (IsTimeToEnd ()) {
					Finish ();
				}
			}
		}
	}
	
	protected virtual void UpdateStarting()
	{
		state = State.Normal;
	}
	
	protected virtual void UpdateNormal()
	{
	}
	
	protected virtual void UpdateEnding()
	{
	}
	
	public virtual void Finish () {
		enabled = false;
	}
	
	public enum State {
		Starting, 
		Normal,
		Ending
	}
}
