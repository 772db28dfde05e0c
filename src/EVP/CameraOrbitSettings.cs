/*
 * Serializable set of public floats, grouped by inspector spacing: a distance with its minimum and
 * maximum, horizontal, vertical and distance speeds, vertical angle limits and two damping
 * factors.
 */
using System;
using UnityEngine;
namespace EVP{
	[Serializable]
	public class CameraOrbitSettings
	{
		public float distance = 10.0f;
		[Space(5)]
		public float horizontalSpeed = 5.0f;
		public float verticalSpeed = 2.5f;
		public float distanceSpeed = 10.0f;
		[Space(5)]
		public float minVerticalAngle = -20.0f;
		public float maxVerticalAngle = 80.0f;
		public float minDistance= 5f;
		public float maxDistance=50f;
		[Space(5)]
		public float orbitDamping = 4.0f;
		public float distanceDamping = 4.0f;
	}
}
