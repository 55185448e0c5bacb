/*
 * Three-way setting, Auto, On or Off; an unset value is Auto.
 */
namespace UnityStandardAssets.ImageEffects
{
	public enum HDRBloomMode
	{
		Auto,
		On,
		Off
	}
}
