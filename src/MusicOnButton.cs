/*
 * Turns music on through the audio utilities when clicked.
 */
using UnityEngine;

public class MusicOnButton : MonoBehaviour
{
    void OnClick()
    {
        Utils.AudioUtils.SetMusic(true);
    }
}
