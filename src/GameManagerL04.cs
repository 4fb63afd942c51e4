/*
 * Drives the level 4 side-scroller. Two countdown timers spawn obstacles and coins 45 units ahead
 * of the player from fixed-size pools. Each item is placed at a random height kept at least 7
 * units from live items of the other kind. The stored score is shown every frame, and outside
 * replays reaching maxScore loads the completion scene. On death it freezes time and shows the
 * popup. reset restores time, the player, the timers, the pools and the ground scroller, and
 * builds the pools on first use.
 */
using UnityEngine;

public class GameManagerL04 : MonoBehaviour
{
    public PlayerL04 player;
    public TextMesh scoreText;
    public int maxScore;
    public GameObject popUp;
    public GameObject pauseButton;
    public ScrollL04 scrollBackground;
    public GameObject enemyPrefab;
    public GameObject coinPrefab;

    private EnemyL04[] enemyPool;
    public int enemyPoolSize = 5;
    private float enemyTimer;
    private CoinL04[] coinPool;
    public int coinPoolSize = 5;
    private float coinTimer;

    /// <summary>
    /// Repeat intervals in seconds; reset sets the first waits to 1 and 3 seconds instead.
    /// </summary>
    private float enemyDelay = 3f;
    private float coinDelay = 5f;

    void Start()
    {
        if (Prefs.IsReplay)
        {
            // Replays get a coin every 3 seconds instead of 5.
            coinDelay = 3f;
        }
        AudioManagerL04.Instance.playMusic();
        AudioManagerL04.Instance.playWind();
        reset();
    }

    void Update()
    {
        // Once death sets timeScale to 0, this whole block stops running, so the popup branch
        // fires only once until reset restores time.
        if (Time.timeScale > 0)
        {
            if (player.isAlive)
            {
                // Example: starting from 1, the spawn happens on the frame where elapsed time
                // reaches 1 second, and the timer is then set to 3.
                if (enemyTimer > 0)
                {
                    enemyTimer -= Time.deltaTime;
                    if (enemyTimer <= 0)
                    {
                        Vector3 newEnemyPosition = player.transform.position;
                        newEnemyPosition.x += 45;
                        newEnemyPosition.y = Random.Range(-8f, 8f);

                        // Up to 1000 random heights are tried. A height is accepted when the inner
                        // loop ends without finding an active coin within 7 units; if every try
                        // fails, the last height is used anyway.
                        for (int i = 0; i < 1000; i++)
                        {
                            newEnemyPosition.y = Random.Range(-8f, 8f);

                            int j = 0;
                            for (j = 0; j < coinPool.Length; j++)
                            {
                                if (coinPool[j].gameObject.activeInHierarchy)
                                {
                                    if (Vector3.Distance(newEnemyPosition, coinPool[j].transform.position) < 7)
                                    {
                                        break;
                                    }
                                }
                            }
                            // j reaches the pool length only when no coin was too close.
                            if (j >= coinPool.Length)
                            {
                                break;
                            }
                        }

                        // If every obstacle in the pool is active, nothing spawns, but the timer
                        // still restarts.
                        activateEnemy(newEnemyPosition);
                        enemyTimer = enemyDelay;
                    }
                }

                if (coinTimer > 0)
                {
                    coinTimer -= Time.deltaTime;
                    if (coinTimer <= 0)
                    {
                        Vector3 newCoinPosition = player.transform.position;
                        newCoinPosition.x += 45;

                        for (int i = 0; i < 1000; i++)
                        {
                            // Coins use -8 to 5, matching the player's vertical limits in
                            // PlayerL04, while obstacles go up to 8.
                            newCoinPosition.y = Random.Range(-8f, 5f);

                            int j = 0;
                            for (j = 0; j < enemyPool.Length; j++)
                            {
                                if (enemyPool[j].gameObject.activeInHierarchy)
                                {
                                    if (Vector3.Distance(newCoinPosition, enemyPool[j].transform.position) < 7)
                                    {
                                        break;
                                    }
                                }
                            }
                            if (j >= enemyPool.Length)
                            {
                                break;
                            }
                        }

                        activateCoin(newCoinPosition);
                        coinTimer = coinDelay;
                    }
                }
                // score reads the saved prefs value, which PlayerL04 raises on each coin.
                scoreText.text = player.score.ToString();

				// Replays never end on score.
				if (!Prefs.IsReplay && player.score >= maxScore)
				{
					Application.LoadLevel("LevelComplete");
				}
            }
            else
            {
                // Freezing time also stops PlayerL04 movement, which checks timeScale.
                Time.timeScale = 0;
                pauseButton.SetActive(false);
                popUp.SetActive(true);
            }
        }
    }

    private void activateEnemy(Vector3 position)
    {
        for (int i = 0; i < enemyPool.Length; i++)
        {
            // The first inactive slot is used.
            if (!enemyPool[i].gameObject.activeInHierarchy)
            {
                enemyPool[i].activate(position);
                break;
            }
        }
    }

    private void activateCoin(Vector3 position)
    {
        for (int i = 0; i < coinPool.Length; i++)
        {
            if (!coinPool[i].gameObject.activeInHierarchy)
            {
                coinPool[i].activate(position);
                break;
            }
        }
    }

    /// <summary>
    /// Can run again after death. It reuses the existing pools and only deactivates their members
    /// instead of instantiating new ones.
    /// </summary>
    public void reset()
    {
        Time.timeScale = 1;
        player.reset();

        enemyTimer = 1f;
        coinTimer = 3f;

        if (enemyPool == null)
        {
            enemyPool = new EnemyL04[enemyPoolSize];
            for (int i = 0; i < enemyPool.Length; i++)
            {
                GameObject enemyGO = (GameObject)Instantiate(enemyPrefab, Vector3.zero, Quaternion.identity);
                // Parenting ties the pooled objects to this manager, so they are destroyed with
                // it.
                enemyGO.transform.parent = transform;
                EnemyL04 enemy = enemyGO.GetComponent<EnemyL04>();
                // Each obstacle needs the player reference for its off-screen check.
                enemy.player = player;
                // Starts inactive so that activateEnemy sees it as free.
                enemy.deactivate();
                enemyPool[i] = enemy;
            }
        }
        else
        {
            for (int i = 0; i < enemyPool.Length; i++)
            {
                enemyPool[i].deactivate();
            }
        }

        if (coinPool == null)
        {
            coinPool = new CoinL04[coinPoolSize];
            for (int i = 0; i < coinPool.Length; i++)
            {
                GameObject coinGO = (GameObject)Instantiate(coinPrefab, Vector3.zero, Quaternion.identity);
                coinGO.transform.parent = transform;
                CoinL04 coin = coinGO.GetComponent<CoinL04>();
                coin.player = player;
                coin.deactivate();
                coinPool[i] = coin;
            }
        }
        else
        {
            for (int i = 0; i < coinPool.Length; i++)
            {
                coinPool[i].deactivate();
            }
        }

        // The ground tiles return to their starting layout because the player goes back to x 0.
        scrollBackground.reset();
    }
}
