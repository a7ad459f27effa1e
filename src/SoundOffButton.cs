/*
 * Turns sound effects off through the audio utilities when clicked.
 */
using UnityEngine;

public class SoundOffButton : MonoBehaviour
{
    void OnClick()
    {
        Utils.AudioUtils.SetSound(false);
    }
}
