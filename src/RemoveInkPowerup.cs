/*
 * Adds nothing to ActivePowerup; it gives the remove-ink description its own component type to add
 * and find.
 */
using UnityEngine;

public class RemoveInkPowerup : ActivePowerup
{
}
