/*
 * Two tweak levels, Basic 0 and Complex 1, set explicitly.
 */
namespace UnityStandardAssets.ImageEffects
{
    public enum TweakMode34
    {
        Basic = 0,
        Complex = 1,
    }
}
