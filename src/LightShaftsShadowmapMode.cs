/*
 * Two choices; an unset field reads as Dynamic, the zero value.
 */
using UnityEngine;

public enum LightShaftsShadowmapMode
{
    Dynamic,
    Static,
}
