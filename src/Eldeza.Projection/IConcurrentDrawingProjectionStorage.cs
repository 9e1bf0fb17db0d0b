namespace Eldeza.Projection
{
    /// <summary>
    /// Storage of the projections built for drawing
    /// </summary>
    public interface IConcurrentDrawingProjectionStorage : IConcurrentProjectionStorage;
}
