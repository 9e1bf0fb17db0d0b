using System;

namespace Eldeza.ReportGenerator.ReportSession;

/// <summary>
/// Исключение сессии отчета, несущее результат формирования отчета.
/// </summary>
public sealed class ReportSessionException : Exception
{
    /// <summary>
    /// Создает исключение с результатом <paramref name="status" />.
    /// </summary>
    /// <param name="status"> Результат формирования отчета. </param>
    public ReportSessionException(ReportGeneratingResult status)
        : base($"The report session failed: {status}.")
    {
        Status = status;
    }

    /// <summary>
    /// Результат формирования отчета.
    /// </summary>
    public ReportGeneratingResult Status { get; }
}
