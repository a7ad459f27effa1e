/*
 * Halves the player's scale and shows the ladybug part while active. Finish puts back the exact
 * scale saved at Restart, so a scale of 1 becomes 0.5 and returns to 1.
 */
using UnityEngine;

public class ShrinkPowerup : ActivePowerup
{
	private Vector3 defaultScale;

	public override void Restart()
	{
		base.Restart();
		this.defaultScale = this.playerController.transform.localScale;
		this.playerController.transform.localScale *= 0.5f;
		PenguinParts.ShowPart(this.playerController.gameObject, PenguinParts.LADYBUG);
	}

	public override void Finish()
	{
		base.Finish();
		this.playerController.transform.localScale = this.defaultScale;
		PenguinParts.HidePart(this.playerController.gameObject, PenguinParts.LADYBUG);
	}
}
