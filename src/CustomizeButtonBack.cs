/*
 * A click starts the shared Curtain transition, and Update waits for Curtain.done. It then saves
 * the configuration and inventory as the inspector flags ask and loads MainMenu.
 */
using UnityEngine;

public class CustomizeButtonBack : MonoBehaviour
{
	bool called;
	
	public bool saveConfiguration;
	public bool saveInventory;
	
	private AudioSource audio;
	
	void Awake()
	{
		audio = GetComponent<AudioSource>();
	}
	
	void Update()
	{
		if (!called)
		{
			return;
		}
		
		if (GameObject.Find("Curtain").GetComponent<Curtain>().done)
		{
			// Clears the shared flag so that this object consumes it only once.
			GameObject.Find("Curtain").GetComponent<Curtain>().done = false;
			if (saveConfiguration)
			{
				Configs.SaveConfiguration ();
			}
			if (saveInventory)
			{
				Configs.SaveAfterBuyItem();
			}
			Application.LoadLevel("MainMenu");
		}
	}
	
	void OnMouseUpAsButton()
	{
		// Clicks while a transition is already running are ignored.
		if (GameObject.Find("Curtain").GetComponent<Curtain>().called)
		{
			return;
		}
		
		called = true;
		
		if (Configs.optionUseSFX)
		{
			audio.Play ();
		}
		
		GameObject.Find("Curtain").GetComponent<Curtain>().Go ();
	}
}
