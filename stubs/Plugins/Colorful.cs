// Stand-in for the Colorful image-effects plug-in: the camera effects hold the settings the game gives them; nothing is drawn.
using UnityEngine;

public class CC_AnalogTV : MonoBehaviour
{
}

public class CC_PhotoFilter : MonoBehaviour
{
}

public class CC_FastVignette : MonoBehaviour
{
	public float darkness;
}

public class CC_BrightnessContrastGamma : MonoBehaviour
{
	public float brightness;
	public float contrast;
}

public class CC_Blend : MonoBehaviour
{
	public float amount;
}
