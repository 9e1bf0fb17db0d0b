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
/// Создатель графического представления крестовины вентиляционного оборудования
/// </summary>
[DependencyRegistration(typeof(IViewRepresentationCreator))]
[ExcludeFromCodeCoverage]
internal class CrossVentilationEquipmentViewRepresentationCreator : IViewRepresentationCreator
{
    #region IViewRepresentationCreator members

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
        // The guards run in parameter order, one after another, and come before the factory call.
        // The parent instance is not guarded: it is null for a top-level cross, as its nullable
        // parameter type says. Reordering the guards only changes which argument is reported first.
        Guard.ThrowIf.Argument.IsNull(objectData, nameof(objectData));
        Guard.ThrowIf.Argument.IsNull(viewData, nameof(viewData));
        Guard.ThrowIf.Argument.IsNull(representationFactory, nameof(representationFactory));
        Guard.ThrowIf.Argument.IsNull(creationContext, nameof(creationContext));

        // The cross data is validated but never read, so every cross gets a view of the same type,
        // BodyViewRepresentation. The factory decides how the instance is built. This method
        // returns it as is and does no extra configuration.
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
    Type IViewRepresentationCreator.DataType => typeof(ICrossVentilationEquipmentData);

    #endregion
}
