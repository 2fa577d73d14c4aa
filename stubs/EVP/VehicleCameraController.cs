// Stand-in for the vehicle camera asset (EVP.VehicleCameraController): keeps the camera behind
// its target at the follow height and distance.
using UnityEngine;

namespace EVP
{
	public class VehicleCameraController : MonoBehaviour
	{
		[System.Serializable]
		public class SmoothFollowSettings
		{
			public float distance = 15;
			public float height = 4;
		}

		public Transform target;
		public SmoothFollowSettings smoothFollowSettings = new SmoothFollowSettings();

		void Update()
		{
			if (target == null) return;
			transform.position = target.position - target.forward * smoothFollowSettings.distance + Vector3.up * smoothFollowSettings.height;
		}
	}
}
