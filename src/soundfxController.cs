/*
 * Toggles the stored "soundfx" preference between 1 (on) and 2 (off), turning an unset 0 into 1 on
 * start. The other controllers read this key before playing their click sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class soundfxController : MonoBehaviour {
	public Sprite OnTexture;
	public Sprite OffTexture;
	public AudioClip btnClick;
	public Image image;
	void Start () {
		if(PlayerPrefs.GetInt("soundfx")==0)
		{
			PlayerPrefs.SetInt ("soundfx",1);
		}
	}

	void Update()
	{
		if(PlayerPrefs.GetInt("soundfx")==1)
		{
			image.sprite = OnTexture;
		}
		else
		{
			image.sprite = OffTexture;
		}
	}

	public void OnMouseDown()
		{
		if(PlayerPrefs.GetInt("soundfx")==1)
		{
			PlayerPrefs.SetInt("soundfx",2);
			image.sprite = OffTexture;
		}
		else
		{
			PlayerPrefs.SetInt ("soundfx",1);
			image.sprite = OnTexture;
		}
		
		// Checked after the toggle, so the click is heard only when effects are being turned on.
		if(PlayerPrefs.GetInt("soundfx")==1)
		{
			GetComponent<AudioSource>().PlayOneShot(btnClick);
		}
		}
}
