/*
 * A click starts the shared Curtain transition. Once it is done, the inspector-set
 * weaponIndexSelection is stored in Configs.shipWeaponSelected before WeaponSelect loads.
 */
using UnityEngine;

public class CustomizeSelectWeapon : MonoBehaviour
{
	bool called;
	
	public int weaponIndexSelection;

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
			GameObject.Find("Curtain").GetComponent<Curtain>().done = false;
			Configs.shipWeaponSelected = weaponIndexSelection;
			Application.LoadLevel("WeaponSelect");
		}
	}

	void OnMouseUpAsButton()
	{
		// Ignored while a transition is already running.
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
