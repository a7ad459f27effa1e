using UnityEngine;
using Utils;

/// <summary>
/// A part of a menu; it finds its menu in itself or its parents at Start.
/// </summary>
public class MenuElement : MonoBehaviour
{
	public MenuBase menuBase;

	public virtual void Start()
	{
		this.menuBase = GameObjectUtils.FindComponentInSelfAndParent<MenuBase>(this.gameObject);
	}

	public UIController uiController
	{
		get
		{
			return this.menuBase.uiController;
		}
	}
}
