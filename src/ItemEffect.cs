/*
 * Three choices, with None last, so an unset value means Pulsing.
 */
using UnityEngine;
using DG.Tweening;

public enum ItemEffect
{
    Pulsing,
    Fade,
    None
}
