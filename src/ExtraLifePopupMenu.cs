/*
 * Looks up the in-game extra-life description by its id and shows its price, which depends on how
 * many extra lives this run has already used.
 */
using UnityEngine;

public class ExtraLifePopupMenu : PurchaseMenuBase
{
	public string inGameExtraLifeDescriptionId;
	
	public UILabel costLabel;
	
	public Powerups.IngameExtraLifePowerupDescription inGameExtraLifeDescription;
	
	void Awake()
	{
		// The id is stored as a string and parsed here; a non-numeric value makes int.Parse throw.
		inGameExtraLifeDescription = DescriptionDatabase.FindDescription<Powerups.IngameExtraLifePowerupDescription>(int.Parse(inGameExtraLifeDescriptionId));
	}
	
	void OnEnable()
	{
		costLabel.text = GetCost().ToString();
	}
	
	public int GetCost() { return inGameExtraLifeDescription.GetCost(MainGame.instance.extraLifeUsed); }
}
