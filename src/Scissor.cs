/*
 * Renders a camera into a sub-rectangle of the screen by cutting the full-screen image rather than
 * squeezing it. The viewport is cropped and the projection is stretched and shifted to match, and
 * OnPreRender reapplies scissorRect every frame.
 */
using UnityEngine;

public class Scissor : MonoBehaviour
{

	public Rect scissorRect = new Rect (0f, 0f, 1f, 1f);
	static public void SetScissorRect (Camera cam, Rect r)
	{

		// A negative origin is clipped to 0 and its overhang is taken off the size; e.g. x=-0.2
		// with width 0.6 becomes x=0 with width 0.4.
		if (r.x < 0) {
			r.width += r.x;
			r.x = 0;
		}

		if (r.y < 0) {
			r.height += r.y;
			r.y = 0;
		}

		r.width = Mathf.Min (1 - r.x, r.width);
		r.height = Mathf.Min (1 - r.y, r.height);

		// Resetting under a full viewport yields the whole-screen projection, so repeated calls
		// don't compound scaling.
		cam.rect = new Rect (0f, 0f, 1f, 1f); // Camera viewport
		cam.ResetProjectionMatrix ();                   // Just so we don’t multiply
		Matrix4x4 m1 = cam.projectionMatrix;            // with any existing scaling
		cam.rect = r;                                   // Camera viewport
		// For r=(0.25,0,0.5,1), x scales by 2 with a net shift of 0, so clip x -0.5..0.5 fills the
		// viewport and only the middle half of the full view shows.
		Matrix4x4 m2 = Matrix4x4.TRS (
			new Vector3 ((1.0f / r.width - 1.0f), (1.0f / r.height - 1.0f), 0.0f),
			Quaternion.identity, new Vector3 (1.0f / r.width, 1.0f / r.height, 1.0f));
		Matrix4x4 m3 = Matrix4x4.TRS (
			new Vector3 (-r.x * 2.0f / r.width, -r.y * 2.0f / r.height, 0.0f),
			Quaternion.identity, Vector3.one);
		cam.projectionMatrix = m3 * m2 * m1;            // Add to the projection matrix
	}

	void OnPreRender ()
	{
		SetScissorRect (GetComponent<Camera>(), scissorRect);
	}
}
