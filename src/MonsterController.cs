using System;
using UnityEngine;
using Powerups;
using TrackSections;
using Utils;

/// <summary>
/// The player: runs along the track, steers from the tilt or the arrow keys, jumps on a tap or
/// the space key, collects pickups, and dies when it falls off the track or hits an obstacle.
/// </summary>
public class MonsterController : MonoBehaviour {
	public const string POWERUP_START_ANIMATION_PREFAB_NAME = "Powerup/PowerupStartAnimation";

	public Transform cachedTransform;
	/// <summary>
	/// Pivot of the penguin model.
	/// </summary>
	public Transform penguinContent;
	public PenguinDescription activePenguinDescription;
	public bool invincible;
	public int jumpCount = 1;
	public float walkSpeed = 12f;
	public float sideSpeed = 6f;
	public float tiltSensitivity = 2f;
	public float jumpSpeed = 10f;
	public float gravity = 30f;
	/// <summary>
	/// How far from the middle of the track there is still ground.
	/// </summary>
	public float trackHalfWidth = 3f;
	/// <summary>
	/// The largest height step between the player and the ground that the player still sticks to.
	/// </summary>
	public float stepHeight = 0.5f;
	/// <summary>
	/// How far below the track a fall ends the run.
	/// </summary>
	public float deathDepth = 5f;

	private CharacterController controller;
	private GameObject penguinModel;
	private Vector3 defaultScale;
	private Vector3 velocity;
	private bool dead;
	private bool grounded;
	private int jumpsLeft;

	public void Awake() {
		cachedTransform = transform;
		controller = GetComponent<CharacterController>();
		defaultScale = transform.localScale;
		if (penguinContent == null) {
			penguinContent = transform;
		}
	}

	/// <summary>
	/// Alive at the start of the current section with the selected penguin, no powerups but the
	/// preselected ones.
	/// </summary>
	public void Restart() {
		foreach (ActivePowerup activePowerup in GetComponents<ActivePowerup>()) {
			if (activePowerup.enabled) {
				activePowerup.Finish();
			}
		}
		cachedTransform.localScale = defaultScale;
		jumpCount = 1;
		invincible = false;
		LocalPlayer localPlayer = MainController.instance.localPlayer;
		PenguinDescription penguinDescription = localPlayer.lastSelectedPenguin;
		if (penguinDescription == null) {
			penguinDescription = PenguinDatabase.penguinDescriptions.Find(description => description.isDefault);
		}
		SetPenguin(penguinDescription);
		DirectionalPoint3 startPoint = MainGame.instance.currentTrackSection.startPoint;
		cachedTransform.rotation = startPoint.rotation;
		ResetPosition(startPoint.position);

		foreach (PowerupDescription powerupDescription in MainGame.preselectedPowerups) {
			Item.BaseItem item = localPlayer.FindItem(powerupDescription);
			if (item != null) {
				localPlayer.RemoveItem(item);
				if (!powerupDescription.TryToApplyPowerup(this)) {
					powerupDescription.CreateActivePowerup(this);
				}
				GameEvents.UsePowerupEvent.Dispatch(MainController.instance.gameEventDispatcher, powerupDescription);
			}
		}
	}

	/// <summary>
	/// Puts the player there, alive and standing still.
	/// </summary>
	public void ResetPosition(Vector3 position) {
		cachedTransform.position = position;
		velocity = Vector3.zero;
		dead = false;
		grounded = false;
		jumpsLeft = jumpCount;
	}

	/// <summary>
	/// Replaces the penguin model under penguinContent and dresses it.
	/// </summary>
	public void SetPenguin(PenguinDescription penguinDescription) {
		activePenguinDescription = penguinDescription;
		if (penguinModel != null) {
			// Detached first, so part searches on the player no longer find the old model.
			penguinModel.transform.parent = null;
			Destroy(penguinModel);
		}
		penguinModel = GameObjectDatabase.instance.InstantiateGameObject(penguinDescription.ingamePenguinName, penguinContent);
		penguinDescription.SetupPenguinParts(penguinModel);
	}

	public void PlayAnimation(string animationName) {
		Animation animationComponent = penguinModel != null ? penguinModel.GetComponentInChildren<Animation>() : null;
		if (animationComponent != null) {
			animationComponent.Play(animationName);
		}
	}

	public void SetLayer(int layer) {
		SetLayer(gameObject.transform, layer);
	}

	private static void SetLayer(Transform transform, int layer) {
		transform.gameObject.layer = layer;
		foreach (Transform child in transform) {
			SetLayer(child, layer);
		}
	}

	public bool IsDead() {
		return dead;
	}

	public bool IsGrounded() {
		return grounded;
	}

	public Vector3 GetVelocity() {
		return velocity;
	}

	/// <summary>
	/// How much the track turns per unit of path just ahead of the player, in degrees (yaw in y).
	/// </summary>
	public Vector3 GetEularAngleDeltaPerPathLengthUnit() {
		TrackSection trackSection = MainGame.instance.currentTrackSection;
		Vector3 forward = trackSection.GetForwardVectorAtPoint(cachedTransform.position, 4f);
		Vector3 nextForward = trackSection.GetForwardVectorAtPoint(cachedTransform.position + forward, 4f);
		if (forward.magnitude == 0) {
			return Vector3.zero;
		}
		float yawDelta = Mathf.DeltaAngle(Mathf.Atan2(forward.x, forward.z) * Mathf.Rad2Deg, Mathf.Atan2(nextForward.x, nextForward.z) * Mathf.Rad2Deg);
		return new Vector3(0f, yawDelta / forward.magnitude, 0f);
	}

	/// <summary>
	/// The component of that powerup type if it is running, else null.
	/// </summary>
	public T GetActivePowerup<T>() where T : ActivePowerup {
		T activePowerup = GetComponent<T>();
		return activePowerup != null && activePowerup.enabled ? activePowerup : null;
	}

	public bool HasActivePowerup<T>() where T : ActivePowerup {
		return GetActivePowerup<T>() != null;
	}

	public bool HasActivePowerupType(Type powerupType) {
		ActivePowerup activePowerup = GetComponent(powerupType) as ActivePowerup;
		return activePowerup != null && activePowerup.enabled;
	}

	public void Update() {
		if (dead || MainGame.instance.gamePaused) {
			return;
		}
		float deltaTime = Time.deltaTime;
		Vector3 forward = MainGame.instance.currentTrackSection.GetForwardVectorAtPoint(cachedTransform.position, 1f);
		forward.y = 0;
		forward.Normalize();
		Vector3 right = Vector3.Cross(Vector3.up, forward);

		if (jumpsLeft > 0 && (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.UpArrow) || InputUtils.IsTouchScreenTapped())) {
			jumpsLeft--;
			velocity.y = jumpSpeed;
			grounded = false;
		}
		Vector3 horizontal = forward * walkSpeed + right * GetSteering() * sideSpeed;
		velocity = new Vector3(horizontal.x, velocity.y - gravity * deltaTime, horizontal.z);
		Move(velocity * deltaTime);
		if (forward != Vector3.zero) {
			cachedTransform.rotation = Quaternion.LookRotation(forward);
		}
		UpdateGround();
	}

	/// <summary>
	/// -1 (left) to 1 (right): the device tilt, or the arrow keys.
	/// </summary>
	private float GetSteering() {
		float steering = InputUtils.GetAcceleration().x * tiltSensitivity;
		if (Input.GetKey(KeyCode.LeftArrow)) {
			steering -= 1f;
		}
		if (Input.GetKey(KeyCode.RightArrow)) {
			steering += 1f;
		}
		return Mathf.Clamp(steering, -1f, 1f);
	}

	private void Move(Vector3 motion) {
		if (controller != null) {
			controller.Move(motion);
		}
		else {
			cachedTransform.position += motion;
		}
	}

	/// <summary>
	/// Lands on or sticks to the track below while over it and not rising; dies once fallen deathDepth
	/// below it.
	/// </summary>
	private void UpdateGround() {
		Vector3 position = cachedTransform.position;
		Vector3 ground = GetClosestTrackPoint(position);
		Vector3 offset = position - ground;
		offset.y = 0;
		if (offset.magnitude <= trackHalfWidth && velocity.y <= 0 && Mathf.Abs(position.y - ground.y) <= stepHeight) {
			Move(Vector3.up * (ground.y - position.y));
			velocity.y = 0;
			grounded = true;
			jumpsLeft = jumpCount;
		}
		else {
			grounded = false;
			if (position.y < ground.y - deathDepth) {
				Die();
			}
		}
	}

	/// <summary>
	/// The nearest path point of the current section or the one after it.
	/// </summary>
	private Vector3 GetClosestTrackPoint(Vector3 position) {
		TrackSection trackSection = MainGame.instance.currentTrackSection;
		Vector3 closest = trackSection.GetClosestPointOnPathFromPoint(position);
		if (trackSection.nextTrackSection != null) {
			Vector3 next = trackSection.nextTrackSection.GetClosestPointOnPathFromPoint(position);
			if ((next - position).sqrMagnitude < (closest - position).sqrMagnitude) {
				closest = next;
			}
		}
		return closest;
	}

	private void Die() {
		dead = true;
		velocity = Vector3.zero;
		if (MainGame.instance.IsInTutorial()) {
			MainGame.instance.OnDyingInTutorial();
		}
		else {
			MainGame.instance.OnDying();
		}
	}

	/// <summary>
	/// An "Obstacle" kills, unless invincible, which smashes it; "Ink" splatters the screen unless
	/// the ink is removed.
	/// </summary>
	public void OnTriggerEnter(Collider other) {
		if (dead) {
			return;
		}
		if (other.gameObject.tag == "Obstacle") {
			if (invincible) {
				SendMessage("OnImpactDestroy", SendMessageOptions.DontRequireReceiver);
				Destroy(other.gameObject);
			}
			else {
				Die();
			}
		}
		else if (other.gameObject.tag == "Ink" && !HasActivePowerup<RemoveInkPowerup>()) {
			GameEvents.ScreenSplatterEvent.Dispatch(MainController.instance.gameEventDispatcher);
		}
	}

	public void OnPickup(FishPickup fishPickup) {
		MainGame.instance.coins += fishPickup.coins;
		GameEvents.CollectFishEvent.Dispatch(MainController.instance.gameEventDispatcher, fishPickup.gameObject, MainGame.instance.distance);
	}

	/// <summary>
	/// Folds the powerup into a running one, or starts it afresh (a running one of its kind is
	/// finished first) behind its start animation, its icon flying from the pickup to the player.
	/// </summary>
	public void OnPowerupPickup(PowerupPickup powerupPickup) {
		PowerupDescription powerupDescription = DescriptionDatabase.FindDescription<PowerupDescription>(powerupPickup.powerupDescriptionId);
		if (!powerupDescription.TryToApplyPowerup(this)) {
			ActivePowerup runningPowerup = powerupDescription.GetActivePowerupComponent(gameObject);
			if (runningPowerup != null && runningPowerup.enabled) {
				runningPowerup.Finish();
			}
			ActivePowerup activePowerup = powerupDescription.CreateActivePowerup(this);
			GameObject animationObject = MainController.instance.InstantiateGameObjectUnderRootScene(POWERUP_START_ANIMATION_PREFAB_NAME);
			PowerupAnimation powerupAnimation = animationObject != null ? animationObject.GetComponent<PowerupAnimation>() : null;
			if (powerupAnimation != null) {
				powerupAnimation.SetPowerupName(LocalizationUtils.Get(powerupDescription.name));
				powerupAnimation.SetLogoTexture(powerupDescription.iconName);
				if (activePowerup != null) {
					activePowerup.powerupStartAnimation = powerupAnimation;
				}
			}
			else if (animationObject != null) {
				Destroy(animationObject);
			}
			GameObject iconObject = powerupDescription.CreateIconGameObject();
			FlyingPowerupIcon flyingPowerupIcon = iconObject != null ? iconObject.GetComponent<FlyingPowerupIcon>() : null;
			if (flyingPowerupIcon != null) {
				flyingPowerupIcon.startPosition = powerupPickup.transform.position;
				flyingPowerupIcon.endTransform = cachedTransform;
			}
			else if (iconObject != null) {
				Destroy(iconObject);
			}
		}
		GameEvents.UsePowerupEvent.Dispatch(MainController.instance.gameEventDispatcher, powerupDescription);
	}
}
