using System;
using System.Threading.Tasks;
using Eldeza.Infrastructure.Model.Exceptions;

namespace Eldeza.Infrastructure.Implementation.Exceptions;

/// <summary>
/// Сбор дополнительной информации для обращения в техническую поддержку.
/// </summary>
public interface IAdditionalInformationCollector
{
    /// <summary>
    /// Собирает дополнительную информацию для обращения в техническую поддержку.
    /// </summary>
    /// <param name="exception">Исключение, послужившее причиной для обращения в техническую поддержку.</param>
    Task<AdditionalInformation> CollectAsync(Exception exception);
}
