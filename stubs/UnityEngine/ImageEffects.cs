// Stand-in for the image-effect scripts of Unity's standard assets (global namespace, as there): empty MonoBehaviours, no rendering.
public class FastBloom : UnityEngine.MonoBehaviour
{
}

public class CameraMotionBlur : UnityEngine.MonoBehaviour
{
}
