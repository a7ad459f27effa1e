/*
 * At start, sets the attached label to the localized word for version followed by the app version.
 */
using UnityEngine;

public class GameVersionLabel : MonoBehaviour
{
    void Start()
    {
        UILabel label = this.GetComponent<UILabel>();
        if(label != null)
        {
            label.text = Utils.LocalizationUtils.Get("Version") + " " + GameVersion.APP_VERSION;
        }
    }
}
