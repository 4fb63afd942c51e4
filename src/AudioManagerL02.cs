/*
 * Holds the level's audio sources and exposes play and stop calls through a static Instance that
 * is set in Awake and cleared in OnDestroy, which also stops music and water. Music and water
 * start only when not already playing. One-shot effects restart on each call, and a landing also
 * plays one randomly picked leaf-hit source.
 */
using UnityEngine;

public class AudioManagerL02 : MonoBehaviour {
	/// <summary>
	/// The last instance to awaken wins, and the property is null after its holder is destroyed, so
	/// callers see null between scenes.
	/// </summary>
	public static AudioManagerL02 Instance{ get; private set;}

    public AudioSource waterAmbience;
    public AudioSource music;
    public AudioSource jump;
    public AudioSource landingLeaf;
    public AudioSource[] leafHit;
    public AudioSource snifferAttack;
    public AudioSource score;
    public AudioSource losingScore;
	
	void Awake () {
		Instance = this;
	}
	
	void OnDestroy () {
		stopMusic();
		stopWater();
		Instance = null;
	}

    /// <summary>
    /// Each source owns an equal block of pick values, so every source is equally likely; an empty
    /// array plays nothing.
    /// </summary>
    private void playRandomSoundArray(AudioSource[] sources) {
        if (sources.Length > 0)
        {
            // With 4 sources, chance is 25 and times is 4, so a pick of 0..99 selects source pick
            // / 25; the pick stays below sources.Length * chance, so every pick has a source.
            int chance = 100 / sources.Length;
            int times = 100 / chance;
            int pick = Random.Range(0, sources.Length * chance);
            for (int i = 0; i < times; i++)
            {
                if (pick < chance + i * chance)
                {
                    sources[i].Play();
                    break;
                }
            }
        }
    }

    public void playMusic() {
        if (!music.isPlaying) {
            music.Play();
        }
    }

    public void stopMusic() {
        if (music.isPlaying) {
            music.Stop();
        }
    }

    public void playWater() {
        if (!waterAmbience.isPlaying) {
            waterAmbience.Play();
        }
    }

    public void stopWater() {
        if (waterAmbience.isPlaying) {
            waterAmbience.Stop();
        }
    }

    public void playJump() {
        jump.Play();
    }

    public void playLanding()
    {
        landingLeaf.Play();
        playRandomSoundArray(leafHit);
    }

    public void playSnifferAttack() {
        snifferAttack.Play();
    }

    public void playScore() {
        score.Play();
    }

    public void playLosingScore() {
        losingScore.Play();
    }
}
