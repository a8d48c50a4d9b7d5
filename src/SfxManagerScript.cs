/*
 * Plays one-shot sound effects through the AudioSource on its own object. Each AudioUnit field
 * pairs an inspector-set clip with a volume. Callers either pass a unit or a clip directly, or
 * pass a short name that the string overload maps to one of those fields and forwards to the unit
 * overload. The source is fetched in Awake, so every PlayShot call must come after Awake has run.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Serializable so a clip and its volume can be set in the inspector.
/// </summary>
[System.Serializable]
public class AudioUnit
{
    /// <summary>
    /// Played with PlayOneShot, so several clips from this manager can overlap on the one source.
    /// </summary>
    public AudioClip Clip;
    public float Volume;
}

public class SfxManagerScript : MonoBehaviour
{

    public AudioUnit BallPopSfx;
    public AudioUnit BallFellSfx;
    public AudioUnit BatutSfx;
    public AudioUnit BadCatSfx;
    public AudioUnit PlatformFellSfx;

    public AudioUnit HarpoonHitSfx;
    public AudioUnit HarpoonBreakSfx;
    public AudioUnit HarpoonShootSfx;

    public AudioUnit MagicBallSfx;
    public AudioUnit LooseSfx;
    public AudioUnit WinSfx;
    public AudioUnit PhotoSfx;

    public AudioUnit PortalSfx;
    public AudioUnit BaloonSfx;
    public AudioUnit RedCatHitSfx;
    public AudioUnit PickupFishSfx;
    public AudioUnit VentRoomSfx;
    public AudioUnit ButtonSfx;
    public AudioUnit MurkSfx;

    private AudioSource _audioSource;
    private static Dictionary<string, int> cd;

    void Awake()
    {
        // With no AudioSource on this object the field stays null, and every PlayShot call below
        // would throw.
        _audioSource = this.gameObject.GetComponent<AudioSource>();
    }

    /// <summary>
    /// Ignores a null unit.
    /// </summary>
    public void PlayShot(AudioUnit clip)
    {
        if (clip == null)
        {
            return;
        }
        // Volume scales the source's own volume, so a unit whose Volume is left at 0 plays
        // silently.
        _audioSource.PlayOneShot(clip.Clip, clip.Volume);
    }

    /// <summary>
    /// Skips the unit wrapper and its null check, passing the clip and volume straight to the
    /// source.
    /// </summary>
    public void PlayShot(AudioClip clip, float volume)
    {
        _audioSource.PlayOneShot(clip, volume);
    }

    /// <summary>
    /// Plays by short name so other objects can trigger a sound through a string. Names not listed
    /// do nothing.
    /// </summary>
    public void PlayShot(string clipName)
    {
        // Matching is exact and case-sensitive, so for example "portal" falls through every case
        // and plays nothing; the fan sends "VentRoom" when switched on and "Stop" when switched
        // off.
        switch (clipName)
        {
            case "BallPop":
                PlayShot(BallPopSfx);
                break;
            case "BallFell":
                PlayShot(BallFellSfx);
                break;
            case "Batut":
                PlayShot(BatutSfx);
                break;
            case "HHit":
                PlayShot(HarpoonHitSfx);
                break;
            case "HBreak":
                PlayShot(HarpoonBreakSfx);
                break;
            case "HShoot":
                PlayShot(HarpoonShootSfx);
                break;
            case "Magic":
                PlayShot(MagicBallSfx);
                break;
            case "Baloon":
                PlayShot(BaloonSfx);
                break;
            case "Loose":
                PlayShot(LooseSfx);
                break;
            case "Win":
                PlayShot(WinSfx);
                break;
            case "Photo":
                PlayShot(PhotoSfx);
                break;
            case "Portal":
                PlayShot(PortalSfx);
                break;
            case "CatHit":
                PlayShot(RedCatHitSfx);
                break;
            case "Fish":
                PlayShot(PickupFishSfx);
                break;
            case "BadCat":
                PlayShot(BadCatSfx);
                break;
            case "VentRoom":
                PlayShot(VentRoomSfx);
                break;
            // Stop halts only what plays on this object's AudioSource, including one-shots started
            // here.
            case "Stop":
                audio.Stop();
                break;
            case "Button":
                PlayShot(ButtonSfx);
                break;
            case "Platform":
                PlayShot(PlatformFellSfx);
                break;
            case "Murk":
                PlayShot(MurkSfx);
                break;
        }
    }
}
