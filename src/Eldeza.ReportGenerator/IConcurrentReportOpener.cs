namespace Eldeza.ReportGenerator;

/// <summary>
/// Открывает отчеты во внешней программе; может использоваться из нескольких потоков.
/// </summary>
public interface IConcurrentReportOpener
{
    /// <summary>
    /// Пытается открыть отчет в программе, связанной с его расширением.
    /// </summary>
    /// <param name="pathToReport"> Путь к отчету. </param>
    /// <returns> Значение true, если программа запущена, иначе false. </returns>
    bool TryOpenReport(string pathToReport);
}
