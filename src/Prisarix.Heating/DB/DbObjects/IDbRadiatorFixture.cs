namespace Prisarix.Heating.DB.DbObjects
{
    /// <summary>
    /// Арматура узла обвязки отопительного прибора.
    /// </summary>
    public interface IDbRadiatorFixture
    {
        /// <summary>
        /// Элемент узла, в который входит арматура (например, байпас)
        /// </summary>
        object? Parent { get; }
    }
}
