using UnityEngine;

public class ShowWhatsNewMenu : MonoBehaviour {

	public string id = "WhatsNewMenu0";

	public MenuBase whatsNewMenu;

	public int expireYear;
	public int expireMonth;
	public int expireDay;
	
	private void Start () {

		System.DateTime expireDate = System.DateTime.MaxValue;

		if(expireYear > 0 && expireMonth > 0 && expireDay > 0){
			expireDate = new System.DateTime(expireYear, expireMonth, expireDay);
			//Last day should still count
			expireDate = expireDate.AddDays(1);
		}

		if(System.DateTime.Now <= expireDate){

			#if SUPERPENGUIN_LOGGING_ON
			DebugOverlay.Log("ShowWhatsNewMenu.Start() " + id + " Seen " + Prefs.GetBool(id, false) );
			#endif
			if(Prefs.GetBool(id, false) == false){
				Prefs.SetValue(id, true);
				whatsNewMenu.Activate();
			}
		}
	}
	
}
