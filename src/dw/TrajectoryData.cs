/*
 * Declares an empty internal class that holds no data or behaviour.
 */
namespace dw
{
    internal class TrajectoryData
    {
    }
}
