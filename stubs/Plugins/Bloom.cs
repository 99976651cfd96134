// Stand-in for the Bloom image effect: renders nothing, holds the values the game sets and reads.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class Bloom : MonoBehaviour
	{
		public static Bloom instance;

		public float bloomIntensity = 0.5f;
		public float bloomThreshold = 0.5f;
		public Color bloomThresholdColor = Color.white;

		void Awake()
		{
			instance = this;
		}
	}
}
