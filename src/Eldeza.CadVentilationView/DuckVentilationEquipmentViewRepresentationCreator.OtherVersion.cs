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
/// Создатель графического представления канального вентиляционного оборудования
/// </summary>
[DependencyRegistration(typeof(IViewRepresentationCreator))]
[ExcludeFromCodeCoverage]
internal class DuckVentilationEquipmentViewRepresentationCreator : IViewRepresentationCreator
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
        // The same checks as in the other ventilation creators, done before any work. The
        // parent product instance is not checked: it is null for top-level duct equipment, as its
        // nullable type says. Nothing is created when a check rejects its argument.
        Guard.ThrowIf.Argument.IsNull(objectData, nameof(objectData));
        Guard.ThrowIf.Argument.IsNull(viewData, nameof(viewData));
        Guard.ThrowIf.Argument.IsNull(representationFactory, nameof(representationFactory));
        Guard.ThrowIf.Argument.IsNull(creationContext, nameof(creationContext));

        // The duct creator returns a BodyViewRepresentation from the factory and reads none of the
        // object, view or context data. It is matched to callers through DataType
        // IDuctVentilationEquipmentData and DocumentType DwgDocument, not through its class name.
        // Its result is passed back without change.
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
    Type IViewRepresentationCreator.DataType => typeof(IDuctVentilationEquipmentData);

    #endregion
}
