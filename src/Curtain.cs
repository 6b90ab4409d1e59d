using UnityEngine;

/// <summary>
/// Rotate lawang tempelkan pada gameObject lawang --> One Command by button "Go"
/// </summary>
public class Curtain : MonoBehaviour 
{
	public bool done;
	public bool called;
	private Quaternion qtr;
	private Vector3 v3 = new Vector3();

	void Start()
	{
		qtr = transform.rotation;
	}

	void Update()
	{
		if (!called)
			return;

		v3 = qtr.eulerAngles;
		v3.z += 15f;
		if (v3.z >= 180f) { v3.z = 180f; called = false; done = true; }
		qtr.eulerAngles = v3;
		transform.rotation = qtr;
	}

	public void Go() { called = true; }
}
