/*
 * Turns the player into a giant, invincible penguin while the powerup runs. Restart saves the
 * player's scale, penguin and chase camera settings, swaps in the target penguin, grows it by 2.5
 * with an elastic tween, and pulls the camera higher and further back. UpdateStarting hands over
 * to the Normal state once the grow time has passed. StartEnding shrinks the player back over
 * endingDuration and restores the camera. Finish snaps every saved value back, so it restores the
 * player even if StartEnding never ran.
 */
using Upgrades.Descriptions;
using UnityEngine;

public class GiantPowerup : ActivePowerup
{
	public AudioClip growAudioClip;

	public AudioClip stompAudioClip;

	public float scaleUpDuration = 1.5f;

	public float chaseCamHeight = 7f;

	public float chaseCamDistance = 8f;

	private Vector3 defaultScale;

	private PenguinDescription defaultPenguinDescription;

	private Shader defaultShader;

	private float defaultChaseCamHeight;

	private float defaultChaseCamDistance;

	private MonsterChaseCamera chaseCam;

	private PenguinDescription targetPenguinDescription;

	public override void Restart()
	{
		base.Restart();
		// Captured before SetPenguin so Finish returns the player to the size it had before the
		// swap.
		this.defaultScale = this.playerController.transform.localScale;
		this.defaultPenguinDescription = this.playerController.activePenguinDescription;
		this.targetPenguinDescription = PenguinDatabase.FindPenguinDescription<PenzillaDescription>();
		this.playerController.invincible = true;
		this.playerController.SetPenguin(this.targetPenguinDescription);
		// The scale is read after SetPenguin, so growth is relative to the swapped-in penguin; for
		// a scale of 1 the tween ends at 2.5.
		Vector3 targetScale = this.playerController.transform.localScale * 2.5f;
		iTween.ScaleTo(this.playerController.gameObject, iTween.Hash(new object[]
		{
			"x",
			targetScale.x,
			"y",
			targetScale.y,
			"z",
			targetScale.z,
			"time",
			this.scaleUpDuration,
			"easetype",
			iTween.EaseType.easeOutElastic
		}));
		if (this.growAudioClip != null)
		{
			Utils.AudioUtils.PlaySoundOneShot(base.audio, this.growAudioClip);
		}
		this.chaseCam = Camera.main.GetComponent<MonsterChaseCamera>();
		// The camera defaults are stored before being overwritten, because StartEnding and Finish
		// put them back.
		this.defaultChaseCamHeight = this.chaseCam.height;
		this.defaultChaseCamDistance = this.chaseCam.distance;
		this.chaseCam.height = this.chaseCamHeight;
		this.chaseCam.distance = this.chaseCamDistance;
		this.playerController.PlayAnimation("spin");
	}

	protected override void UpdateStarting()
	{
		// For example, with scaleUpDuration 1.5 and a start at time 10, the state becomes Normal
		// on the first update at or after 11.5.
		float elapsed = Time.time - this.startTime;
		if (elapsed >= this.scaleUpDuration)
		{
			this.RestoreShader();
			this.state = ActivePowerup.State.Normal;
		}
	}

	protected override void UpdateNormal()
	{
		if (this.playerController.IsGrounded())
		{
		}
		else
		{
			// While the player is airborne, any iTween running on the main camera is stopped each
			// frame.
			iTween.Stop(Camera.main.gameObject);
		}
	}

	public override void StartEnding()
	{
		base.StartEnding();
		// Camera tweens are stopped before the shrink so that none keeps running after the camera
		// settings are restored.
		iTween.Stop(Camera.main.gameObject);
		iTween.ScaleTo(this.playerController.gameObject, iTween.Hash(new object[]
		{
			"x",
			this.defaultScale.x,
			"y",
			this.defaultScale.y,
			"z",
			this.defaultScale.z,
			"time",
			this.endingDuration,
			"easetype",
			iTween.EaseType.linear
		}));
		this.chaseCam.height = this.defaultChaseCamHeight;
		this.chaseCam.distance = this.defaultChaseCamDistance;
	}

	private void RestoreShader()
	{
	}

	public override void Finish()
	{
		base.Finish();
		this.playerController.invincible = false;
		this.RestoreShader();
		// The shrink tween is stopped first; otherwise it would keep writing the scale after the
		// snap below.
		iTween.Stop(this.playerController.gameObject);
		this.playerController.transform.localScale = this.defaultScale;
		this.playerController.SetPenguin(this.defaultPenguinDescription);
		this.chaseCam.height = this.defaultChaseCamHeight;
		this.chaseCam.distance = this.defaultChaseCamDistance;
	}

	private void OnImpactDestroy()
	{
		// The reward comes from the most recent matching upgrade component; with none, no coins
		// are given.
		GetFishFromDestroyingObstableUpgradeComponent latestAppearingUpgradeComponent = this.upgrade.GetLatestAppearingUpgradeComponent<GetFishFromDestroyingObstableUpgradeComponent>();
		if (latestAppearingUpgradeComponent != null)
		{
			MainGame.instance.RewardCoinsWithFlycons(latestAppearingUpgradeComponent.fishReward);
		}
	}
}
