/*
 * Declares an empty internal class; instances differ only by reference identity.
 */
namespace eq
{
    internal class Camera
    {
    }
}
