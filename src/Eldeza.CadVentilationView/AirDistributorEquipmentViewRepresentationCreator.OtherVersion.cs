#nullable enable
using Eldeza.CadPlatform.Services;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.ValueObjects;
using Eldeza.Core.Container.DependencyInjection;
using Eldeza.Mesh;
using Eldeza.ModelsRepository.Common;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.VentilationData;
using Eldeza.ModelsRepository.VentilationData.DataCache;
using Eldeza.ModelsRepository.VentilationData.DataCache.ProductViews;
using Prisarix.CadInterop;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.CadVentilationView;

/// <summary>
/// Создатель графического представления воздухораспределителя
/// </summary>
[DependencyRegistration(typeof(IViewRepresentationCreator))]
[ExcludeFromCodeCoverage]
internal class AirDistributorEquipmentViewRepresentationCreator : IViewRepresentationCreator
{
    /// <summary>
    /// Создает графическое представление видового экрана
    /// </summary>
    /// <param name="objectData">Данные объекта</param>
    /// <param name="viewData">Данные видового экрана</param>
    /// <param name="parentProductInstanceData">Данные родительского экземпляра изделия</param>
    /// <param name="representationFactory">Фабрика создания представлений</param>
    /// <param name="creationContext">Контекст создания представления</param>
    /// <returns>Графическое представление видового экрана</returns>
    IViewRepresentation IViewRepresentationCreator.CreateViewRepresentation(
        IDataCacheEntry<IDrawableObjectData> objectData,
        IDataCacheEntry<IDwgViewData> viewData,
        IDataCacheEntry<IProductInstanceData>? parentProductInstanceData,
        IConcurrentRepresentationFactory representationFactory,
        RepresentationCreationContext creationContext)
    {
        // The arguments are checked before the factory is called, so a rejected argument
        // stops the call before any representation is created. The parent product instance is not
        // checked: it is null for top-level equipment. Moving the factory call above
        // these lines would let it run on inputs this method does not accept.
        Guard.ThrowIf.Argument.IsNull(objectData, nameof(objectData));
        Guard.ThrowIf.Argument.IsNull(viewData, nameof(viewData));
        Guard.ThrowIf.Argument.IsNull(representationFactory, nameof(representationFactory));
        Guard.ThrowIf.Argument.IsNull(creationContext, nameof(creationContext));

        // Only the factory and the BodyViewRepresentation type decide the result here. The object,
        // view, parent and context data are not read, so the representation does not
        // depend on them. The factory's result is returned as it comes, with no further setup of
        // its own.
        var bodyViewRepresentation = representationFactory.CreateViewRepresentation(typeof(BodyViewRepresentation));

        return bodyViewRepresentation;
    }

    /// <summary>
    /// Тип графического документа, в котором создаётся данное графическое представление видового экрана
    /// </summary>
    Type IViewRepresentationCreator.DocumentType => typeof(DwgDocument);

    /// <summary>
    /// Кэшируемый тип данных
    /// </summary>
    Type IViewRepresentationCreator.DataType => typeof(IAirDistributorEquipmentData);
}
