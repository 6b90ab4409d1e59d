/*
 * The button's GameObject name picks ship slot 0, 1 or 2, and a name that matches none of them
 * falls back to 0.
 */
using UnityEngine;

public class CustomizeChangeShip : MonoBehaviour
{
	private AudioSource audio;

	void Start()
	{
		audio = GetComponent<AudioSource>();
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnMouseUpAsButton()
	{
		int newIndex = 0;

		switch(name)
		{
		case "ButtonSwitchShip0" : newIndex = 0; break;
		case "ButtonSwitchShip1" : newIndex = 1; break;
		case "ButtonSwitchShip2" : newIndex = 2; break;
		}

		// Clicking the current ship or a locked ship does nothing; otherwise the selection changes
		// and the Manager object redraws.
		if (newIndex != Configs.shipSelectedIndex && Configs.shipConfig[newIndex].available)
		{
			Configs.shipSelectedIndex = newIndex;
			GameObject.Find("Manager").GetComponent<CostumizeManager>().RefreshDisplay();

			if (Configs.optionUseSFX)
			{
				audio.Play();
			}
		}
	}
}
