/*
 * Holds inspector-editable numbers for a smoothly following camera's offset and damping, and
 * whether it follows velocity. It has no behaviour of its own.
 */
using System;
using UnityEngine;

namespace EVP
{
	[Serializable]
	public class CameraSmoothFollowSettings
	{
		public float distance = 10.0f;
		public float height = 5.0f;
		public float viewHeightRatio = 0.5f;

		[Space(5.0f)]
		public float heightDamping = 2.0f;
		public float rotationDamping = 3.0f;

		[Space(5.0f)]
		public bool followVelocity = true;
		public float velocityDamping = 5.0f;
	}
}
