/*
 * Plays SOUND_ID_Turn through SoundTools whenever PlaySound is called.
 */
using UnityEngine;

public class UIPlayPengzhuangSound : MonoBehaviour
{
    public void PlaySound()
    {
        SoundTools.PlaySound(SOUND_ID.SOUND_ID_Turn, false,1f);
    }
}
