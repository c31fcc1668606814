/*
 * Holds playback state for one sound: ID, source, clip length and timer. A new instance starts
 * marked as not playing.
 */
using UnityEngine;
using System.Collections;

public class SoundRefection
{
    public int               m_dwSoundID;
    public AudioSource       m_asSound;
    public bool              m_bPlaying;
    public float             m_fClipLength;
    public IEnumerator       m_ieTimer;
    public SoundRefection() 
    {
        m_bPlaying = false;
    }
}
