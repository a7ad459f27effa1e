/*
 * Base for rules that take a pickup object and return a resulting one.
 */
using UnityEngine;

public abstract class PickupModifier
{
	public abstract GameObject ModifyPickup (GameObject pickup);
}
