using UnityEngine;

/// <summary>
/// Holds the sound sources for one scene, reached through Instance.
/// </summary>
public class AudioManagerL04 : MonoBehaviour 
{
	// variables
	public AudioSource windAmbience;
	public AudioSource music;
	public AudioSource obstacles;
	public AudioSource score;

	public static AudioManagerL04 Instance { get; private set; }
	
	private void Awake()
	{
		// The newest instance wins; Instance is null once it is destroyed.
		Instance = this;
	}
	
	private void OnDestroy()
	{
		// Stops looped sounds so they do not play after the scene ends.
		stopMusic();
		stopWind();
		stopObstacles();
		Instance = null;
	}

	/// <summary>
	/// Plaies the music.
	/// </summary>
	public void playMusic()
	{
		// Play is guarded so repeated calls do not restart the track.
		if(!music.isPlaying) {
			music.Play();
		}
	}

	/// <summary>
	/// Stops the music.
	/// </summary>
	public void stopMusic()
	{
		if(music.isPlaying) {
			music.Stop();
		}
	}

	/// <summary>
	/// Plaies the wind.
	/// </summary>
	public void playWind()
	{
		if(!windAmbience.isPlaying) {
			windAmbience.Play();
		}
	}


	/// <summary>
	/// Stops the wind.
	/// </summary>
	public void stopWind()
	{
		if(windAmbience.isPlaying) {
			windAmbience.Stop();
		}
	}
	
	/// <summary>
	/// Plaies the obstacle.
	/// </summary>
	public void playObstacles()
	{
		if(!obstacles.isPlaying) {
			obstacles.Play();
		}
	}
	
	
	/// <summary>
	/// Stops the obstacle.
	/// </summary>
	public void stopObstacles()
	{
		if(obstacles.isPlaying) {
			obstacles.Stop();
		}
	}
	
	public void playScore()
	{
		// Not guarded, so rapid scores restart the sound.
		score.Play();
	}

}
