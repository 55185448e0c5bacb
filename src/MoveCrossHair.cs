/*
 * While the left mouse button is held, slides the object's local Y between minimum and maximum and
 * reverses at each end.
 */
using UnityEngine;


public class MoveCrossHair : MonoBehaviour 
{
	/// <summary>
	/// Static, so every instance shares one progress value.
	/// </summary>
	private static float t = 0;

	public float minimum = -1.0f;
	public float maximum = 1.0f;

	void Update () 
	{
		if (Input.GetMouseButton (0)) 
		{
			transform.localPosition = new Vector3 (0, Mathf.Lerp (minimum, maximum, t), 0);
			t += 0.5f * Time.deltaTime;
			if (t > 1.0f) 
			{
				float temp = maximum;
				maximum = minimum;
				minimum = temp;
				t = 0.0f;
			}
		}
	}
}
