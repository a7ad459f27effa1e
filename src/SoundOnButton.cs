/*
 * Turns sound effects on through the audio utilities when clicked.
 */
using UnityEngine;

public class SoundOnButton : MonoBehaviour
{
    void OnClick()
    {
        Utils.AudioUtils.SetSound(true);
    }
}
