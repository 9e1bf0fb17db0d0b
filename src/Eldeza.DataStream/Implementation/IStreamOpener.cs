namespace Eldeza.DataStream.Implementation
{
    /// <summary>
    /// Открывает потоки байтов, над которыми строятся потоки данных
    /// </summary>
    public interface IStreamOpener
    {
    }
}
