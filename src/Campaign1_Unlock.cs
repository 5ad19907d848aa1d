using UnityEngine;
using UnityEngine.UI;

public class Campaign1_Unlock : MonoBehaviour {
	public GameObject[] locked;
	public GameObject[] unlocked;
	public int unlockedCount;
	

	void Awake()
	{
		// A missing key reads as 0, so the first launch stores 1 and the first level always starts
		// unlocked.
		if (PlayerPrefs.GetInt("campaign1Completed") == 0) 
		{
			PlayerPrefs.SetInt("campaign1Completed", 1);
		}
		unlockedCount = PlayerPrefs.GetInt ("campaign1Completed");
	}

	// Use this for initialization
	void Start () {
		// Levels 1 to 16 map to array index i-1, so both arrays need at least 16 entries; with
		// unlockedCount 3, levels 1 and 2 unlock here.
		for(int i=1;i<=16;i++)
		{
			if(i<unlockedCount) 
			{
				unlocked[i-1].SetActive(true);
				locked[i-1].SetActive(false);
			}
			else
			{
				locked[i-1].SetActive(true);
			}
			
			// The level equal to unlockedCount is also unlocked, so with unlockedCount 3 level 3
			// opens while levels 4 to 16 stay locked.
			if(i==unlockedCount) 
			{
				unlocked[i-1].SetActive(true);
				locked[i-1].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Repeats the Start pass after re-reading the stored count.
	/// </summary>
	public void Refresh()
	{
		// code taken from start for when user has finished the level but has not closed the game.
		unlockedCount = PlayerPrefs.GetInt ("campaign1Completed");
		for(int i=1;i<=16;i++)
		{
			if(i<unlockedCount) 
			{
				unlocked[i-1].SetActive(true);
				locked[i-1].SetActive(false);
			}
			else
			{
				locked[i-1].SetActive(true);
			}
			
			if(i==unlockedCount) 
			{
				unlocked[i-1].SetActive(true);
				locked[i-1].SetActive(false);
			}
		}
	}

	public void SendQuit()
	{
		UnityCallSDK.U3dCallSDK("111",new string[]{"111"});
	}
}
