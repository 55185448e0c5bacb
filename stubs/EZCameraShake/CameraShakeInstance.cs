// Stand-in for the EZ Camera Shake asset: only the type the scripts name; nothing shakes here.
namespace EZCameraShake
{
    public class CameraShakeInstance { }
}
