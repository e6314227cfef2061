// Stand-in for Standard Assets' ColorCorrectionCurves image effect (a renderer's part): a camera
// behaviour that is only switched on and off.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class ColorCorrectionCurves : MonoBehaviour { }
}
