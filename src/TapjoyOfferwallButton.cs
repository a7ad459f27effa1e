/*
 * Opens the offer wall on click and deactivates itself at start where unsupported.
 */
using UnityEngine;

public class TapjoyOfferwallButton : MenuElement {

    public override void Start()
    {
        base.Start();
        if (!Tapjoy.IsSupported())
        {
            gameObject.SetActive(false);
        }
    }
	
	private void OnClick()
	{
		Tapjoy.ShowOffers();
	}
}
