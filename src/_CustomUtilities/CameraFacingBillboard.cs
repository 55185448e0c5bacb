/*
 * Each frame turns this object to match the main camera's forward and up directions, so it lies
 * parallel to the view. The camera is looked up lazily and again while none is found.
 */
using UnityEngine;
	
namespace _CustomUtilities
{
	public class CameraFacingBillboard : MonoBehaviour
	{

		private Camera active_camera;

		public Camera m_Camera {
			get {
				if (active_camera == null)
					active_camera = Camera.main;
			
				return active_camera;
			}
		}
	
		void Update()
		{
			if (m_Camera) {
				transform.LookAt (transform.position + m_Camera.transform.rotation * Vector3.forward, m_Camera.transform.rotation * Vector3.up);
			}
		}
	}
}
