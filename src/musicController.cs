/*
 * Toggles the stored "music" preference between 1 (on) and 2 (off), turning an unset 0 into 1 on
 * start. Update polls the key every frame to set the sprite and switch bgmusic on or off, so the
 * click handler only writes the key.
 */
using UnityEngine;
using UnityEngine.UI;

public class musicController : MonoBehaviour {
	public Sprite OnTexture;	
	public Sprite OffTexture;
	public GameObject bgmusic;
	public AudioClip btnClick;
	public Image image;
	
	void Start () {
		if(PlayerPrefs.GetInt("music") == 0)
		{
			PlayerPrefs.SetInt ("music",1);
		}
	}

	void Update()
	{
		if(PlayerPrefs.GetInt("music") == 1)
		{
			image.sprite = OnTexture;
			bgmusic.SetActive(true);
		}
		else
		{
			image.sprite = OffTexture;
			bgmusic.SetActive(false);
		}
	}

	public void OnMouseDown()
	{
		// The click plays only when "soundfx" is 1.
		if(PlayerPrefs.GetInt ("soundfx") == 1)
		{
			GetComponent<AudioSource>().PlayOneShot(btnClick);
		}

		if(PlayerPrefs.GetInt("music") == 1)
		{
			PlayerPrefs.SetInt ("music",2);
			image.sprite = OffTexture;
		}
		else
		{
			PlayerPrefs.SetInt ("music",1);
			image.sprite = OnTexture;
		}
	}

}
