/*
 * Swaps the GUITexture between hoverTex and normalTex as the mouse enters and leaves it.
 */
using UnityEngine;

public class TextureController2 : MonoBehaviour
{
	public Texture2D normalTex;
	public Texture2D hoverTex;
	public string loadURL;
	
	private void OnMouseEnter()
	{
		this.GetComponent<GUITexture>().texture = hoverTex;
	}
	
	private void OnMouseExit()
	{
		this.GetComponent<GUITexture>().texture = normalTex;
	}
	
	void OnMouseDown()
	{
	}
}
