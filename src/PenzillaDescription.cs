using UnityEngine;

// This character can't be chosen in-game anymore.  It's just used for ingame display.

public class PenzillaDescription : PenguinDescription {
	
	public PenzillaDescription(int id) : base (id) {
		// No name, selection asset or icon is set; only the in-game model is used.
		ingamePenguinName = "CharacterIngame/penguin_penzilla";
		
		hideInShop = true;
	}
}
