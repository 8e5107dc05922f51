/*
 * Declares an empty internal class with no fields or methods.
 */
namespace dv
{
    internal class FrameInfo
    {
    }
}
