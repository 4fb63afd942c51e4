/*
 * Runs level 2. On the first reset it builds pools of platforms, coins and sniffers, then lays
 * platforms along x every 15 units, alternating still and moving. A platform the player has passed
 * sends a resetPlatform message and is moved to the end of the row with new content. Update
 * mirrors the player's score into the text and loads LevelComplete at maxScore outside replay.
 * Once the player is dead, it freezes time and shows the pop-up. reset also restores the player,
 * camera and background scrollers after the layout.
 */
using UnityEngine;

public class GameManagerL02 : MonoBehaviour 
{
	// variables
	public int platformPoolSize=10;
	public int coinPoolSize=5;
	public int snifferPoolSize=5;
	public FollowPlayerL02 cameraGameplay;
	public PlayerL02 player;
	public ScrollL02 scrollBackground;
	public TextMesh scoreText;
	private float platformDistance=15.0f;
	private PlatformL02[] platformPool;
	private float lastPlatformPosition;
	private bool movingPlatform;
	public int maxScore;
	private CoinL02[] coinPool;
	private SnifferL02[] snifferPool;
	public GameObject popUp;
	public GameObject pauseButton;
	public GameObject platformPrefab;
	public GameObject coinPrefab;
	public GameObject snifferPrefab;



	void Start()
	{
		// Replay doubles the coin pool before reset builds it; the pool is only allocated while
		// null, so later changes to coinPoolSize have no effect.
		if(Prefs.IsReplay)
			coinPoolSize = 10;

		AudioManagerL02.Instance.playMusic();
		AudioManagerL02.Instance.playWater();
		reset();
	}

	void Update()
	{
		if(player.isAlive) {
			scoreText.text=player.score.ToString();
			// Check if the level did finish
			if(!Prefs.IsReplay && player.score >= maxScore) {
				Application.LoadLevel("LevelComplete");
			}
		}
		else {
			// A time scale of 0 freezes play until something sets it back to 1, as reset does.
			Time.timeScale=0.0f;
			pauseButton.SetActive(false);
			popUp.SetActive(true);
		}
	}


	/// <summary>
	/// Resets the platform.
	/// </summary>
	/// <param name="platform">Platform.</param>
	void resetPlatform(PlatformL02 platform)
	{
		// Reached through the resetPlatform message from PlatformL02. lastPlatformPosition is the
		// x just beyond the furthest platform, and the coin is skipped when every pooled coin is
		// in use.
		platform.activate(lastPlatformPosition,movingPlatform);
		activateCoin(platform.transform,platform.transform.position);
		// Only still platforms can get a sniffer or a sub-platform, each with a 30 in 100 chance
		// since Random.Range(0,100) yields 0 to 99.
		if(!movingPlatform) {
			if(Random.Range(0,100)<30) {
				activateSniffer(platform.transform.position);
			}
			if(Random.Range(0,100)<30) {
				platform.activateSubPlatform();
			}
		}
		lastPlatformPosition+=platformDistance;
		// Flipping here keeps moving and still platforms interleaved along the row.
		movingPlatform=!movingPlatform;
	}

	void activateCoin(Transform platform, Vector3 position)
	{
		// Takes the first inactive coin; if all are active, no coin is placed.
		for(int i=0; i<coinPool.Length; i++) {
			if(!coinPool[i].gameObject.activeInHierarchy) {
				coinPool[i].platform = platform;
				coinPool[i].activate(position);
				break;
			}
		}
	}

	void activateSniffer(Vector3 position)
	{
		for(int i=0; i<snifferPool.Length; i++) {
			if(!snifferPool[i].gameObject.activeInHierarchy) {
				snifferPool[i].activate(position);
				break;
			}
		}
	}


	/// <summary>
	/// Reset this instance.
	/// </summary>
	public void reset()
	{
		// Restoring the time scale lets a reset after death resume play.
		Time.timeScale=1.0f;
		// Configure the platforms and their positions
		lastPlatformPosition=0.0f;
		movingPlatform=false;
		// Pools are built once; later resets deactivate every coin and sniffer so the layout below
		// can hand them out again.
		if(coinPool==null) {
			// Instantiate the coins
			coinPool=new CoinL02[coinPoolSize];
			for(int i=0; i<coinPool.Length; i++) {
				GameObject newCoin=(GameObject)Instantiate(coinPrefab,Vector3.zero,Quaternion.identity);
				newCoin.transform.parent=transform;
				CoinL02 coin=newCoin.GetComponent<CoinL02>();
				coin.player=player;
				coin.deactivate();
				coinPool[i]=coin;
			}
		}
		else {
			for(int i=0; i<coinPool.Length; i++) {
				coinPool[i].deactivate();
			}
		}
		if(snifferPool==null) {
			// Instantiate the sniffers
			snifferPool=new SnifferL02[snifferPoolSize];
			for(int i=0; i<snifferPool.Length; i++) {
				GameObject newSniffer=(GameObject)Instantiate(snifferPrefab,Vector3.zero,Quaternion.identity);
				newSniffer.transform.parent=transform;
				SnifferL02 sniffer=newSniffer.GetComponent<SnifferL02>();
				sniffer.player=player;
				sniffer.deactivate();
				snifferPool[i]=sniffer;
			}
		}
		else {
			for(int i=0; i<snifferPool.Length; i++) {
				snifferPool[i].deactivate();
			}
		}
		// Configure the platforms and their content
		if(platformPool==null) {
			// Instantiate the platforms
			platformPool=new PlatformL02[platformPoolSize];
			// Platform i goes to x = 15·i (i = 3 gives 45); even indices are still, odd ones move.
			for(int i=0; i<platformPool.Length; i++) {
				GameObject newPlatform=(GameObject)Instantiate(platformPrefab,Vector3.zero,Quaternion.identity);
				newPlatform.transform.parent=transform;
				PlatformL02 platform=newPlatform.GetComponent<PlatformL02>();
				platform.player=player;
				platform.activate(lastPlatformPosition,movingPlatform);
				lastPlatformPosition+=platformDistance;
				movingPlatform=!movingPlatform;
				platformPool[i]=platform;
				// The first platform is where the player starts, so it gets no content. With the
				// default pool of 10, sniffers go on platforms 4 and 8 and a sub-platform on 6,
				// all still ones since those indices are even.
				if(i>0) {
					activateCoin(platform.transform,platform.transform.position);
					if(i%4==0) {
						activateSniffer(platform.transform.position);
					}
					if(i%6==0) {
						platform.activateSubPlatform();
					}
				}
			}
		}
		else {
			// Same layout and content rules as the first build, reusing the existing platforms.
			for(int i=0; i<platformPool.Length; i++) {
				platformPool[i].activate(lastPlatformPosition,movingPlatform);
				lastPlatformPosition+=platformDistance;
				movingPlatform=!movingPlatform;
				if(i>0) {
					activateCoin(platformPool[i].transform,platformPool[i].transform.position);
					if(i%4==0) {
						activateSniffer(platformPool[i].transform.position);
					}
					if(i%6==0) {
						platformPool[i].activateSubPlatform();
					}
				}
			}
		}
		// Reset the player
		player.reset(platformPool[0].transform.position);
		// Reset the camera
		cameraGameplay.reset();
		// Reset the scrollers
		scrollBackground.reset();
	}
}
