namespace Prisarix.Platform
{
    /// <summary>
    /// Объект с веб-адресом документации.
    /// </summary>
    public interface IUrlProvider
    {
        /// <summary>
        /// Веб-адрес документации
        /// </summary>
        string? Url { get; }
    }
}
