/*
 * Plays game sound effects from assigned AudioSources. Most methods return without playing when
 * the "sound" preference, read in Start, is off.
 */
using UnityEngine;
public class SoundManager : SingletonBehaviour<SoundManager> {
    public AudioSource coin;
    public AudioSource[] deathSounds;
    public AudioSource[] hitSounds;
    public AudioSource[] ragdollSounds;
    public AudioSource turboSound;
    public AudioSource bonesCounting, bonesSum;
    public AudioSource clickSound;
    public float volume = 1;
    public float musicVolume = 1;
    public bool sound = false;
	float lastCollectedCoin = 0;
	float coinPitch = 1;
    void Start() {
        sound = PlayerPrefs.GetInt("sound",1) == 1;
		// Volumes are multiplied once here, so the inspector values act as relative levels.
		coin.volume *= volume;
		foreach(AudioSource a in hitSounds) a.volume *= volume;
		foreach(AudioSource a in deathSounds) a.volume *= volume;
		foreach(AudioSource a in ragdollSounds) a.volume *= volume;
    }
	
	public void CoinPickUp() {
		if(!sound) return;
		// Coins picked up within 0.2 s of each other raise the pitch by 0.01 each, e.g. 0.97
		// climbs to 1.01 over five quick coins. A slower pickup resets to a random 0.95–0.99.
		if(lastCollectedCoin+0.2f > Time.time) {
			coinPitch += 0.01f;
		} else {
			coinPitch = Random.Range(0.95f,0.99f);
		}
		lastCollectedCoin = Time.time;
		coin.pitch = coinPitch;
		coin.Play();
	}
	
    public void PlayDeathSound() {
        if(!sound) return;
        deathSounds[GnatMisc.random.Next(deathSounds.Length)].Play();
    }

    public void TurboSound(float vol) {
        // Input is scaled by 2.8 and clamped: 0.2 gives 0.56, and anything from about 0.36 up
        // gives full volume. Zero input or sound off stops the clip.
        vol = Mathf.Clamp01(vol*2.8f);
        if(vol > 0 && sound) {
            if(!turboSound.isPlaying) {
                // Restarts from the beginning only when not already playing, so continuous calls
                // only adjust volume.
                turboSound.time = 0;
                turboSound.Play();
            }

            turboSound.volume = vol;
        }  else {
            if(turboSound.isPlaying) turboSound.Stop();
        }
    }

    public void PlayHitSound() {
        if(!sound) return;

        hitSounds[GnatMisc.random.Next(hitSounds.Length)].Play();
    }

    public void playSmashSound() {
        if(!sound) return;
        // ragdollSounds is laid out as 0–2 smash, 3 slow motion and 4–6 cry, so it needs at least
        // seven entries. The integer Random.Range excludes 3.
        int[] i = new int[] { 0, 1, 2 };
        AudioSource src = ragdollSounds[i[Random.Range(0, 3)]];
        // A smash clip already playing is not restarted.
        if(!src.isPlaying) src.Play();
    }

    public void playCry() {
        if(!sound) return;
        int[] i = new int[] { 4, 5, 6 };
        ragdollSounds[i[Random.Range(0, 3)]].Play();
    }

    public void playSlowMoton() {
        if(!sound) return;
        ragdollSounds[3].Play();
    }

    public void PlayBonesCountSound() {
        if(!sound) return;

        bonesCounting.Play();
    }

    public void PlayBonesSumSound() {
        if(!sound) return;

        bonesSum.Play();
    }

    public void PlayClickSound() {
        clickSound.Play();
    }
}
