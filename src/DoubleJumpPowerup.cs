/*
 * Grants two jumps on Restart and sets jumps back to one on Finish.
 */
using UnityEngine;

public class DoubleJumpPowerup : ActivePowerup
{
	public override void Restart()
	{
		base.Restart();

		playerController.jumpCount = 2;
	}
	
	public override void Finish()
	{
		base.Finish();

		playerController.jumpCount = 1;
	}
}
