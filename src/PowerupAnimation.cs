/*
 * Plays a powerup announcement in slow motion: while this object exists the game's time scale is
 * lowered, and it is set back to 1 when destroyed. Its own animations are sped up by the inverse
 * factor, so they play at normal pace.
 */
using UnityEngine;

public class PowerupAnimation : MonoBehaviour 
{
	public Texture2D[] logoTextures;
	public UILabel nameLabel;

	public MeshRenderer logoMeshRenderer;

	
	public float slowDownTimeScale = 0.08f;
	
	public void Start()
	{
		SetTimeScale(slowDownTimeScale);
	}
	
	public void OnDestroy()
	{
		SetTimeScale(1);
	}

	public void SetPowerupName(string name)
	{
		nameLabel.text = name;
	}

	public void SetLogoTexture(string name)
	{
		logoMeshRenderer.material.mainTexture = GetLogoTexture(name);
	}

	Texture2D GetLogoTexture(string name)
	{
		foreach (Texture2D logo in logoTextures)
		{
			if (logo.name == name)
			{
				return logo;
			}
		}

		// An unknown name gives null, leaving the material without a texture.
		return null;
	}
	
	public void SetTimeScale(float timeScale)
	{
		Time.timeScale = timeScale;

		// The fixed timestep needs to be changed to avoid jittery behaviour as it is not correctly suppoerted yet
		Time.fixedDeltaTime = MainController.instance.defaultFixedDeltaTime * timeScale;

		foreach (AnimationState animationState in animation)
		{
			// E.g. at 0.08 each state plays at 12.5 times speed, cancelling the slowdown.
			animationState.speed = 1f/timeScale;
		}
	}
}
