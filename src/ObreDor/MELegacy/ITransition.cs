/*
 * The same interpolate contract as ME.Tweener, declared in a separate namespace.
 */
namespace ObreDor.MELegacy.Tweener
{
    public interface ITransition
    {
        float interpolate(float start, float distance, float elapsedTime, float duration);
    }
}
