using System.Collections;
using UnityEngine;
using Utils;

/// <summary>
/// A menu under a UIController, opened and closed through it; it remembers the menu it was opened
/// from.
/// </summary>
public class MenuBase : MonoBehaviour
{
	public bool showAtStart;
	public bool fadeBackground;
	public bool fadeInEffect;

	public MenuBase prevMenu;

	/// <summary>
	/// The controller in this object or its parents.
	/// </summary>
	public UIController uiController
	{
		get
		{
			return GameObjectUtils.FindComponentInSelfAndParent<UIController>(this.gameObject);
		}
	}

	public void Activate()
	{
		this.uiController.ActivateMenu(this);
	}

	public void Deactivate()
	{
		this.uiController.DeactivateMenu(this);
	}

	/// <summary>
	/// Opens the next menu with this one as its previous menu; this menu stays open unless asked.
	/// </summary>
	public void ActivateNextMenu(MenuBase nextMenu, bool useFadeInEffect = true, bool deactivateCurrent = false)
	{
		if(deactivateCurrent)
		{
			this.Deactivate();
		}
		nextMenu.uiController.ActivateMenu(nextMenu, useFadeInEffect);
		nextMenu.prevMenu = this;
	}

	/// <summary>
	/// Closes this menu and opens the previous one again if it was closed.
	/// </summary>
	public void BackToPreviousMenu()
	{
		this.Deactivate();
		if(this.prevMenu != null && !this.prevMenu.gameObject.activeSelf)
		{
			this.prevMenu.Activate();
		}
	}

	public IEnumerator WaitUntilDeactivated()
	{
		while(this.gameObject.activeSelf)
		{
			yield return null;
		}
	}
}
