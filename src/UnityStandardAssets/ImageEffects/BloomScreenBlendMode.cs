/*
 * Two blend modes with fixed values: Screen is 0 and Add is 1.
 */
namespace UnityStandardAssets.ImageEffects
{
	public enum BloomScreenBlendMode
	{
		Screen = 0,
		Add = 1
	}
}
