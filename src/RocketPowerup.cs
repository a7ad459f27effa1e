/*
 * Flies the player along the track as a rocket until a set distance is covered. Restart records
 * the score as the start distance, works out the flight length, switches to the rocket camera and
 * takes the player controller out of collisions. UpdateNormal then steers and moves the
 * CharacterController directly each frame. Distance is the score gained since Restart. Ending
 * begins 60 units before the goal, when the rocket slows and flies lower; at the goal the track is
 * replaced with a landing section and the player is reset onto it. Finish restores the camera, the
 * controller and the layer.
 */
using Upgrades.Descriptions;
using UnityEngine;

public class RocketPowerup : ActivePowerup
{
	public Powerups.RocketPowerupDescription rocketPowerupDescription
	{
		get
		{
			return this.powerupDescription as Powerups.RocketPowerupDescription;
		}
	}

	public GameObject rocketParticlePrefab;

	public float maxTargetHeight = 25f;

	public float maxSpeed = 50f;

	private CharacterController controller;

	private GameObject effect;

	private Quaternion currentTargetRotation;

	private float startDistance;

	/// <summary>
	/// Public so that a booster can lengthen the flight while it is under way.
	/// </summary>
	public float flyDistance;

	private float speed;

	private float leanAngle;

	public override void Awake()
	{
		base.Awake();
		this.controller = base.GetComponent<CharacterController>();
	}

	public override void Restart()
	{
		base.Restart();
		this.speed = this.maxSpeed;
		// The score doubles as distance travelled, so the start point is taken from it.
		this.startDistance = MainGame.instance.score;
		this.flyDistance = this.GetFlyDistance();
		MainGame.instance.SetCameraBehaviour<RocketCamera>();
		// The controller is disabled so its own movement does not fight the rocket's.
		this.playerController.enabled = false;
		this.playerController.SetLayer(MainGame.instance.noCollisionLayer);
		this.playerController.PlayAnimation("rocket");
		PenguinParts.ShowPart(this.playerController.gameObject, this.rocketPowerupDescription.rocketPartName);
		this.currentTargetRotation = this.CalculateTargetRotation(this.maxTargetHeight);
		if (this.rocketParticlePrefab != null)
		{
			this.effect = Utils.GameObjectUtils.InstantiateGameObject(this.rocketParticlePrefab, base.transform);
		}
	}

	public override void Finish()
	{
		base.Finish();
		MainGame.instance.SetCameraBehaviour<MonsterChaseCamera>();
		this.playerController.enabled = true;
		this.playerController.SetLayer(MainGame.instance.playerLayer);
		PenguinParts.HidePart(this.playerController.gameObject, this.rocketPowerupDescription.rocketPartName);
		if (this.effect != null)
		{
			Object.Destroy(this.effect);
		}
	}

	private float GetFlyDistance()
	{
		float defaultDistance = this.rocketPowerupDescription.defaultDistance;
		if (this.upgrade != null)
		{
			DistanceUpgradeComponent latestAppearingUpgradeComponent = this.upgrade.GetLatestAppearingUpgradeComponent<DistanceUpgradeComponent>();
			if (latestAppearingUpgradeComponent != null)
			{
				// An upgrade's distance replaces the description default outright instead of
				// adding to it.
				defaultDistance = latestAppearingUpgradeComponent.distance;
			}
		}
		return defaultDistance;
	}

	protected override void UpdateNormal()
	{
		this.Move(this.maxTargetHeight);
	}

	private void Move(float targetHeight)
	{
		Vector3 forward = MainGame.instance.currentTrackSection.GetForwardVectorAtPoint(base.transform.position, 1f).normalized;
		// The climb slope shrinks with height: at y 0 it is 1, at y 12.5 it is 0.5, and at a
		// maxTargetHeight of 25 it is 0.
		forward.y = (this.maxTargetHeight - base.transform.position.y) / this.maxTargetHeight;
		base.transform.forward = forward;
		Quaternion rotation = this.CalculateTargetRotation(targetHeight);
		// Lerping at 4 times deltaTime eases the heading toward the target instead of snapping to
		// it.
		this.currentTargetRotation = Quaternion.Lerp(this.currentTargetRotation, rotation, 4f * Time.deltaTime);
		Vector3 motion = this.currentTargetRotation * Vector3.forward * this.speed * Time.deltaTime;
		this.controller.Move(motion);
		// The lean follows the track's turn rate, scaled by -20 so the body banks into curves, and
		// is smoothed the same way.
		float targetLeanAngle = -20f * this.playerController.GetEularAngleDeltaPerPathLengthUnit().y;
		this.leanAngle = Mathf.Lerp(this.leanAngle, targetLeanAngle, 4f * Time.deltaTime);
		Vector3 localEulerAngles = this.playerController.penguinContent.localEulerAngles;
		if (localEulerAngles.z != this.leanAngle)
		{
			localEulerAngles.z = this.leanAngle;
			this.playerController.penguinContent.localEulerAngles = localEulerAngles;
		}
	}

	private Quaternion CalculateTargetRotation(float targetHeight)
	{
		DirectionalPoint3 endPoint = MainGame.instance.currentTrackSection.endPoint;
		// Aims 50 units past the end of the current track section, flattened to the horizontal
		// before the height term is added.
		Vector3 forward = endPoint.position + endPoint.rotation * Vector3.forward * 50f - base.transform.position;
		forward.y = 0f;
		forward = forward.normalized;
		// For a target height of 25 and y 5 this is 0.8, so the rocket climbs while below the
		// target and dives when above it.
		forward.y = (targetHeight - base.transform.position.y) / this.maxTargetHeight;
		return Utils.QuaternionUtils.LookRotation(forward, Vector3.up, base.transform.rotation);
	}

	protected override bool IsTimeToStartEnding()
	{
		// For a flyDistance of 200 started at score 1000, ending begins at score 1140 and the
		// flight ends at 1200.
		return this.flyDistance - this.GetDistanceTravelled() <= 60f;
	}

	protected override bool IsTimeToEnd()
	{
		return this.GetDistanceTravelled() >= this.flyDistance;
	}

	public override void StartEnding()
	{
		base.StartEnding();
		if (this.effect != null)
		{
			// The exhaust effect is removed as soon as the slowdown starts.
			UnityEngine.Object.Destroy(this.effect);
		}
	}

	protected override void UpdateEnding()
	{
		if (this.IsTimeToEnd())
		{
			// At the goal the screen fades from black, the track section becomes a landing
			// section, and the player is placed 15 units up on it.
			MainGame.instance.FadeFromBlack();
			MainGame.instance.ReplaceCurrentTrackSectionWithLandingTrackSection();
			MainGame.instance.ResetPlayerPositionMidGameAtCurrentTrack(new Vector3(0f, 15f, 0f));
		}
		else
		{
			// Eases the speed from maxSpeed toward walkSpeed while the target height drops to 15,
			// which is 0.6 of 25.
			this.speed = Mathf.Lerp(this.speed, this.playerController.walkSpeed, Time.deltaTime);
			this.Move(this.maxTargetHeight * 0.6f);
		}
	}

	private float GetDistanceTravelled()
	{
		return MainGame.instance.score - this.startDistance;
	}

	public float GetEndDistance()
	{
		// The score at which the flight ends, for example 1200 in the case above.
		return this.startDistance + this.flyDistance;
	}
}
