namespace Eldeza.Projection
{
    /// <summary>
    /// Provider of the projections built for drawing
    /// </summary>
    public interface IConcurrentDrawingProjectionProvider : IConcurrentProjectionProvider;
}
