/*
 * Wraps one penguin on the selection screen. SetPenguinDescription must run first: it instantiates
 * the model under this transform, caches its Animation and applies its parts, and every other
 * method relies on these.
 */
using UnityEngine;
using Utils;

public class SelectionPenguinController : MonoBehaviour
{
	public PenguinDescription penguinDescription;

	GameObject penguinGameObject;

	Animation penguinAnimation;

	public void SetPenguinDescription(PenguinDescription penguinDescription)
	{
		this.penguinDescription = penguinDescription;
		penguinGameObject = Utils.GameObjectUtils.InstantiateGameObject(penguinDescription.selectionPenguinName, transform);
		penguinAnimation = penguinGameObject.animation;

		RefreshPenguinParts ();
	}

	public void RefreshPenguinParts ()
	{
		penguinDescription.SetupPenguinParts (penguinGameObject);
	}

	public void SetPenguinPartsVisible (string [] partNames, bool visible)
	{
		PenguinParts.SetPartsVisible (penguinGameObject, partNames, visible);
	}
	
	public void PlaySound ()
	{
		Utils.AudioUtils.PlaySound(penguinGameObject.audio, penguinGameObject.audio.clip);
	}
	
	public void PlayAnimation (string animationName)
	{
		// Play starts this clip at once, while QueueAnimation waits for the current clip to
		// finish.
		penguinAnimation.Play(animationName);
	}
	
	public void QueueAnimation (string animationName)
	{
		penguinAnimation.PlayQueued(animationName);
	}
}
