/*
 * Plays music, one-shot effects, and looping jetpack and run sounds, with effect playback gated by
 * om.sfx_enabled. One-shots go through PlayClipAt or the positional helpers, which create a
 * temporary GameObject with its own AudioSource and schedule its destruction after the clip's
 * length. The fades are coroutines that step volume with unscaledDeltaTime and SmoothStep. They
 * keep running when the time scale is zero, and callers must start them with StartCoroutine.
 */
using System;
using System.Collections;
using UnityEngine;
public class soundManager : MonoBehaviour
{
    public AudioClip[] audioLib;
    public AudioSource MusicAudioSource;
    public AudioClip newSfxClip;
    public AudioClip[] uiLib;
    public optionsManager om;
    public int timersActive;
    public AudioSource jp_loop;
    public AudioSource run_loop;
    public void onAwake()
    {
    }

    /// <summary>
    /// Fades music in over about one second of real time. Example: at i = 0.5 SmoothStep gives 0.5,
    /// and at i = 0.25 it gives 0.15625, so the rise is slow at both ends.
    /// </summary>
    public IEnumerator playMusic()
    {
        this.MusicAudioSource.Play();
        float i = 0f;
        while (i <= 1f)
        {
            i += UnityEngine.Time.unscaledDeltaTime / 1f;
            this.MusicAudioSource.volume = Mathf.Lerp(0f, 1f, Mathf.SmoothStep(0f, 1f, i));
            // Adds one more frame once full volume is reached; the loop exits at the next check
            // after i passes 1.
            if (i >= 1f)
            {
                yield return 0;
            }
            yield return 0;
        }
    }

    public void stopMusic()
    {
        this.MusicAudioSource.Stop();
    }

    public void playSound(int soundclip)
    {
        if (!this.om.sfx_enabled)
        {
            return;
        }
        // Volume by clip index: 0, 6 and 28 play at 0.75; 8, 24 and 25 play at 0.25; every other
        // index plays at the 0.8 that PlayClipAt applies to unlisted names.
        if (soundclip == 0 || soundclip == 6 || soundclip == 28)
        {
            this.newSfxClip = this.audioLib[soundclip];
            this.PlayClipAt(this.newSfxClip, "shoot");
        }
        else if (soundclip == 8)
        {
            this.newSfxClip = this.audioLib[soundclip];
            this.PlayClipAt(this.newSfxClip, "land");
        }
        else if (soundclip == 37)
        {
            // Random.Range with int bounds excludes the upper one, so a request for 37 plays clip
            // 37 or 38. audioLib needs at least 39 entries.
            soundclip = UnityEngine.Random.Range(37, 39);
            this.newSfxClip = this.audioLib[soundclip];
            this.PlayClipAt(this.newSfxClip, "explosie_organic");
        }
        else if (soundclip == 24 || soundclip == 25)
        {
            this.newSfxClip = this.audioLib[soundclip];
            this.PlayClipAt(this.newSfxClip, "fireworks");
        }
        else
        {
            this.newSfxClip = this.audioLib[soundclip];
            this.PlayClipAt(this.newSfxClip, "audio");
        }
    }

    public void playUISound(int soundclip)
    {
        if (!this.om.sfx_enabled)
        {
            return;
        }
        this.newSfxClip = this.uiLib[soundclip];
        this.PlayClipAt(this.newSfxClip, "ui");
    }

    /// <summary>
    /// Plays clip 7 once, then fades the jetpack loop in over 0.25 s of real time.
    /// </summary>
    public IEnumerator startJetPack()
    {
        if (this.om.sfx_enabled)
        {
            this.playSound(7);
            this.jp_loop.Play();
            float i = 0f;
            while (i <= 1f)
            {
                i += UnityEngine.Time.unscaledDeltaTime / 0.25f;
                this.jp_loop.volume = Mathf.Lerp(0f, 1f, Mathf.SmoothStep(0f, 1f, i));
                if (i >= 1f)
                {
                    yield return 0;
                }
                yield return 0;
            }
        }
    }

    public IEnumerator stopJetPack()
    {
        if (this.om.sfx_enabled)
        {
            float i = 0f;
            // The fade starts from the loop's current volume rather than from 1, and the source is
            // stopped only after the fade completes.
            float startVol = this.jp_loop.volume;
            while (i <= 1f)
            {
                i += UnityEngine.Time.unscaledDeltaTime / 0.25f;
                this.jp_loop.volume = Mathf.Lerp(startVol, 0f, Mathf.SmoothStep(0f, 1f, i));
                if (i >= 1f)
                {
                    yield return 0;
                }
                yield return 0;
            }
            this.jp_loop.Stop();
        }
    }

    public IEnumerator playRun()
    {
        if (this.om.sfx_enabled)
        {
            this.run_loop.Play();
            float i = 0f;
            while (i <= 1f)
            {
                i += UnityEngine.Time.unscaledDeltaTime / 0.25f;
                // The run loop fades up to half volume, not full.
                this.run_loop.volume = Mathf.Lerp(0f, 0.5f, Mathf.SmoothStep(0f, 1f, i));
                if (i >= 1f)
                {
                    yield return 0;
                }
                yield return 0;
            }
        }
    }

    public void stopRun()
    {
        this.run_loop.Stop();
    }

    /// <summary>
    /// Volume is picked by sname. Names without their own case, such as "audio", "ui" and
    /// "explosie_organic", get 0.8.
    /// </summary>
    public AudioSource PlayClipAt(AudioClip clip, string sname)
    {
        GameObject tempAudio = new GameObject("TempAudio");
        tempAudio.transform.position = new Vector3(0f, 0f, 0f);
        AudioSource audioSource = tempAudio.AddComponent<AudioSource>();
        audioSource.clip = clip;
        if (sname == "coin")
        {
            audioSource.volume = 0.5f;
        }
        else if (sname == "shoot")
        {
            audioSource.volume = 0.75f;
        }
        else if (sname == "land")
        {
            audioSource.volume = 0.25f;
        }
        else if (sname == "fireworks")
        {
            audioSource.volume = 0.25f;
        }
        else
        {
            audioSource.volume = 0.8f;
        }
        if (this.om.sfx_enabled)
        {
            audioSource.Play();
            // Destruction is scheduled for the clip's length, so the temporary object outlives
            // playback by no more than that.
            UnityEngine.Object.Destroy(tempAudio, clip.length);
            return audioSource;
        }
        return null;
    }

    public AudioSource playHammer(Transform position)
    {
        GameObject tempAudio = new GameObject("TempAudio");
        tempAudio.transform.position = position.position;
        AudioSource audioSource = tempAudio.AddComponent<AudioSource>();
        audioSource.clip = this.audioLib[12];
        // Fully 3D sound at the given transform, kept at full volume within 10 units.
        audioSource.spatialBlend = 1f;
        audioSource.minDistance = 10f;
        // With sfx disabled nothing plays, the object is destroyed and null is returned.
        if (this.om.sfx_enabled)
        {
            audioSource.Play();
            UnityEngine.Object.Destroy(tempAudio, this.audioLib[12].length);
            return audioSource;
        }
        UnityEngine.Object.Destroy(tempAudio);
        return null;
    }

    /// <summary>
    /// Same as playHammer but for any audioLib index. No object is created when sfx is off.
    /// </summary>
    public AudioSource playWater(Transform position, int clip)
    {
        if (this.om.sfx_enabled)
        {
            GameObject tempAudio = new GameObject("TempAudio");
            tempAudio.transform.position = position.position;
            AudioSource audioSource = tempAudio.AddComponent<AudioSource>();
            audioSource.clip = this.audioLib[clip];
            audioSource.spatialBlend = 1f;
            audioSource.minDistance = 6f;
            audioSource.Play();
            UnityEngine.Object.Destroy(tempAudio, this.audioLib[clip].length);
            return audioSource;
        }
        return null;
    }
}
