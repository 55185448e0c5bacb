/*
 * Two choices, Basic or Complex; an unset field defaults to Basic.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public enum TweakMode34
	{
		Basic,
		Complex
	}
}
