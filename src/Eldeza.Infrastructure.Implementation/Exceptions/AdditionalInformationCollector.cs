using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Eldeza.Infrastructure.Model.Exceptions;
using Prisarix.Common.Guard;

namespace Eldeza.Infrastructure.Implementation.Exceptions;

/// <summary>
/// Сбор дополнительной информации для обращения в техническую поддержку.
/// </summary>
public sealed class AdditionalInformationCollector : IAdditionalInformationCollector
{
    /// <summary>
    /// Creators run in collection order; their fields are concatenated in that same order.
    /// </summary>
    private readonly IReadOnlyCollection<IAdditionalInformationCreator> _additionalInformationCreators;

    /// <summary>
    /// Инициализирует объект типа <see cref="AdditionalInformationCollector"/>.
    /// </summary>
    /// <param name="additionalInformationCreators">Список объектов, которые собирают дополнительную информацию для обращения
    /// в техническую поддержку</param>
    public AdditionalInformationCollector(IReadOnlyCollection<IAdditionalInformationCreator> additionalInformationCreators)
    {
        Guard.ThrowIf.Argument.IsNull(additionalInformationCreators, nameof(additionalInformationCreators));
        _additionalInformationCreators = additionalInformationCreators;
    }

    /// <summary>
    /// Собирает дополнительную информацию для обращения в техническую поддержку.
    /// </summary>
    /// <param name="exception">Исключение, послужившее причиной для обращения в техническую поддержку.</param>
    public async Task<AdditionalInformation> CollectAsync(Exception exception)
    {
        Guard.ThrowIf.Argument.IsNull(exception, nameof(exception));
        List<InformationField> information = new();
        var isCanceled = false;
        // Creators run one at a time, each awaited before the next; an exception from any creator
        // propagates and no result is returned.
        foreach (var creator in _additionalInformationCreators)
        {
            var additionalInformation = await creator.CreateAdditionalInformationAsync(exception).ConfigureAwait(false);

            // A single canceling creator marks the whole result canceled, yet later creators still
            // run and their fields are still gathered.
            if (additionalInformation.IsCanceled)
            {
                isCanceled = true;
            }

            information.AddRange(additionalInformation.Information);
        }

        // With no creators this returns an empty, non-canceled result.
        return new AdditionalInformation(isCanceled, information);
    }
}
