/*
 * Playback modes: no looping, looping in sequence, or random order.
 */
namespace Utilities
{
    public enum PlayLoopMode
    {
        NOLOOP      = 0,
        SEQUENCE    = 1,
        RANDOM      = 2,
    }
}
