namespace Prisarix.Data
{
    /// <summary>
    /// Запись базы о комплекте.
    /// </summary>
    public interface IDbKit;
}
