/*
 * Powerup that adds no behaviour beyond ActivePowerup's timed lifecycle.
 */
using UnityEngine;

public class ExtraLifePowerup : ActivePowerup
{

}
