/*
 * Turns music off through the audio utilities when clicked.
 */
using UnityEngine;

public class MusicOffButton : MonoBehaviour
{
    void OnClick()
    {
        Utils.AudioUtils.SetMusic(false);
    }
}
