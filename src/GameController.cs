/*
 * Sets up a level from saved PlayerPrefs and spawns its enemies in waves. Awake applies the music,
 * minimap and lighting settings, enables unlocked guns, and one second later parents the camera
 * and weapon under playerupper. Start derives the kill target from currentLevel and stores it in
 * the static enemiesShouldDie, which GUI_Controller compares its kill count against. Start also
 * picks one of two enemy packs by level parity, spawns the first wave and places the player.
 * Update spawns further waves from the same pack whenever waveIndexCounter reaches 13, with
 * enemiesGenerated capping the total at the target.
 */
using UnityEngine;
using System;

public class GameController : MonoBehaviour 
{
	/// <summary>
	/// Static so other scripts can read them without a reference; Start resets them because statics
	/// survive scene reloads.
	/// </summary>
	public static int enemyDeathCounter,waveIndexCounter,enemiesShouldDie;
    /// <summary>
    /// enemiesGenerated counts enemies spawned across all waves; generatedInThisWave is the running
    /// count within one spawn call.
    /// </summary>
    private int enemiesGenerated,generatedInThisWave;
    private GameObject[] enemiesPackToLoad;
    public GameObject player,playerRadarScript;
	public GameObject[] playerPosition,enemyPackToInstantiate01,enemyPackToInstantiate02;
    public static float playerHealthBarWidth;
    private GameObject[] spawnThisEnemyPack;
    public GameObject minimap;
	public GameObject[] gunsShop;
	public Light mainlight;
	public GameObject bgmusic,bgmusic2;
	public GameObject cam11,weapon1,player1,playerupper;
	
	void Awake ()
	{
		if (PlayerPrefs.GetInt ("music") == 1) 
		{
			this.bgmusic.SetActive (true);
			bgmusic2.SetActive (true);
		} 
		else 
		{
			this.bgmusic.SetActive (false);
			bgmusic2.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("minimap") == 2) 
		{
			minimap.SetActive (false);
		}
		else 
		{
			minimap.SetActive (true);
		}
		if (PlayerPrefs.GetInt ("Quality") == 1) 
		{
			mainlight.intensity = 0.6f;
			mainlight.shadows = LightShadows.Soft;
		} 
		else 
		{
			mainlight.intensity = 0.1f;
			mainlight.shadows = LightShadows.None;
		}
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
		unlocksGuns ();
		Invoke ("ResetValues", 1f);
    }
	void ResetValues()
	{
		// Moves playerupper onto the player, makes cam11 and weapon1 its children, then activates
		// it.
		playerupper.transform.position = player1.transform.position;
		cam11.transform.parent = playerupper.transform;
		weapon1.transform.parent = playerupper.transform;
		playerupper.SetActive (true);
	}
	void unlocksGuns()
	{
		// Each gunNUnlock key equal to 1 enables gunsShop[N-1], so gunsShop needs at least 19
		// entries.
		if (PlayerPrefs.GetInt ("gun1Unlock") == 1) 
		{
			gunsShop[0].SetActive(true);
		}
		if (PlayerPrefs.GetInt ("gun2Unlock") == 1) 
		{
			gunsShop[1].SetActive(true);
		}
		if (PlayerPrefs.GetInt ("gun3Unlock") == 1) 
		{
			gunsShop[2].SetActive(true);
		}
		if (PlayerPrefs.GetInt ("gun4Unlock") == 1) 
		{
			gunsShop[3].SetActive(true);
		}


		if (PlayerPrefs.GetInt ("gun5Unlock") == 1) 
		{
			gunsShop[4].SetActive(true);
		}
		if (PlayerPrefs.GetInt ("gun6Unlock") == 1) 
		{
			gunsShop[5].SetActive(true);
		}
		if (PlayerPrefs.GetInt ("gun7Unlock") == 1) 
		{
			gunsShop[6].SetActive(true);
		}
		if (PlayerPrefs.GetInt ("gun8Unlock") == 1) 
		{
			gunsShop[7].SetActive(true);
		}
		if (PlayerPrefs.GetInt ("gun9Unlock") == 1) 
		{
			gunsShop[8].SetActive(true);
		}

		if (PlayerPrefs.GetInt ("gun10Unlock") == 1) 
		{
			gunsShop[9].SetActive(true);
		}
		if (PlayerPrefs.GetInt ("gun11Unlock") == 1) 
		{
			gunsShop[10].SetActive(true);
		}
		if (PlayerPrefs.GetInt ("gun12Unlock") == 1) 
		{
			gunsShop[11].SetActive(true);
		}
		if (PlayerPrefs.GetInt ("gun13Unlock") == 1) 
		{
			gunsShop[12].SetActive(true);
		}
		if (PlayerPrefs.GetInt ("gun14Unlock") == 1) 
		{
			gunsShop[13].SetActive(true);
		}

		if (PlayerPrefs.GetInt ("gun15Unlock") == 1) 
		{
			gunsShop[14].SetActive(true);
		}
		if (PlayerPrefs.GetInt ("gun16Unlock") == 1) 
		{
			gunsShop[15].SetActive(true);
		}
		if (PlayerPrefs.GetInt ("gun17Unlock") == 1) 
		{
			gunsShop[16].SetActive(true);
		}
		if (PlayerPrefs.GetInt ("gun18Unlock") == 1) 
		{
			gunsShop[17].SetActive(true);
		}


		if (PlayerPrefs.GetInt ("gun19Unlock") == 1) 
		{
			gunsShop[18].SetActive(true);
		}
	}
	void Start () 
    {
        enemyDeathCounter = 0;
        waveIndexCounter = 0;
        enemiesGenerated = 0;
        generatedInThisWave = 0;
        // Level 1 needs 6 kills, and any level n above 1 needs n + 7; for example, level 2 needs
        // 9. UnityCallSDK.DeadEnemies is then subtracted, so level 3 with 2 already dead needs 8.
        enemiesShouldDie = PlayerPrefs.GetInt("currentLevel") == 1 ? 6 : 6 + (PlayerPrefs.GetInt("currentLevel") - 1) + 2;
        enemiesShouldDie -= UnityCallSDK.DeadEnemies;

        playerHealthBarWidth = 250f;

        // Even levels use pack 02 and odd levels use pack 01.
        if (PlayerPrefs.GetInt("currentLevel") % 2 == 0)
        {
            this.spawnThisEnemyPack = enemyPackToInstantiate02;
        }
        else
        {
            this.spawnThisEnemyPack = enemyPackToInstantiate01;
        }

        spawnEnemiesNew(spawnThisEnemyPack);
		// Levels 12 and up wrap back into the spawn-point array: level 12 uses playerPosition[1],
		// level 11 uses playerPosition[10], and level 1 uses playerPosition[0].
		if (PlayerPrefs.GetInt("currentLevel")-1 > 10) 
		{
			this.player.transform.position = playerPosition [PlayerPrefs.GetInt ("currentLevel") - 11].transform.position;
		}
		else 
		{
			this.player.transform.position = playerPosition [PlayerPrefs.GetInt ("currentLevel") - 1].transform.position;
		}
        // Ten seconds later the spawn markers are destroyed and the ammo check in GUI_Controller
        // is switched on.
        Invoke("destroyPositionsAfterAllocation", 10);
        
    }
    private void destroyPositionsAfterAllocation()
    {
        GUI_Controller.showammoobj = false;
		foreach (GameObject g in playerPosition)
        {
            Destroy(g);
        }
    }
    void Update()
    {
		if (PlayerPrefs.GetInt ("minimap") != 2 && !minimap.gameObject.activeInHierarchy) 
		{
			minimap.gameObject.SetActive(true);
		}
        // Forces a full garbage collection on every 30th frame.
        if (Time.frameCount % 30 == 0)
        {
            System.GC.Collect();
        }

        // Resetting waveIndexCounter to 0 makes the wave spawn once; the radar markers are then
        // cleared and rebuilt for the new enemies.
        if (waveIndexCounter == 13)
        {
            waveIndexCounter = 0;
            spawnEnemies(spawnThisEnemyPack);
            Radar radar = playerRadarScript.GetComponent<Radar>();
            radar.DestroypreviousRadarPrefabs();
            radar.callFunction();
        }
    }
    /// <summary>
    /// Spawns element i while i + 1 still fits under enemiesShouldDie minus enemiesGenerated.
    /// Indices are shifted by DeadEnemies, skipping that many leading entries. For example, a
    /// 5-entry pack with a target of 3 and none generated spawns i = 0 to 2, and the last iteration
    /// adds 3 to enemiesGenerated.
    /// </summary>
    private void spawnEnemiesNew(GameObject[] enemies)
    {
        for (int i = 0; i < enemies.Length; i++)
        {
            if (i + 1 <= enemiesShouldDie - enemiesGenerated)
            {
                Instantiate(enemies[i + UnityCallSDK.DeadEnemies]);
                this.generatedInThisWave += 1;
            }
            if (i + 1 == enemies.Length)
            {
                this.enemiesGenerated = this.enemiesGenerated + this.generatedInThisWave;
                generatedInThisWave = 0;
            }
        }

    }
    /// <summary>
    /// Works like spawnEnemiesNew but without the DeadEnemies shift. Once enemiesGenerated equals
    /// enemiesShouldDie, nothing more is spawned.
    /// </summary>
    private void spawnEnemies(GameObject[] enemies)
    {
        for (int i = 0; i < enemies.Length; i++)
        {
            if (i + 1 <= enemiesShouldDie - enemiesGenerated)
            {
                Instantiate(enemies[i]);
                this.generatedInThisWave += 1;
            }
            if (i + 1 == enemies.Length) 
            {
                this.enemiesGenerated = this.enemiesGenerated + this.generatedInThisWave;
                generatedInThisWave = 0;
            }
        }

    }

}
