/*
 * Four phases; as an int enum, FadingIn is 0 and Inactive is 3.
 */
using UnityEngine;

namespace EZCameraShake
{
    public enum CameraShakeState : int
    {
        FadingIn,
        FadingOut,
        Sustained,
        Inactive
    }
}
