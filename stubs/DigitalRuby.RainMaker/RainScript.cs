// Stand-in for the rain effect asset (DigitalRuby.RainMaker.RainScript): holds the intensity.
using UnityEngine;

namespace DigitalRuby.RainMaker
{
	public class RainScript : MonoBehaviour
	{
		public float RainIntensity;
	}
}
