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
/// Создатель графического представления отвода вентиляционного оборудования
/// </summary>
[DependencyRegistration(typeof(IViewRepresentationCreator))]
[ExcludeFromCodeCoverage]
internal class BendVentilationEquipmentViewRepresentationCreator : IViewRepresentationCreator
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
        // Every argument but the nullable parent instance, which is null for a top-level bend, goes
        // through a guard before anything else runs. Keep these checks first so that no
        // representation is created for a call that is rejected.
        Guard.ThrowIf.Argument.IsNull(objectData, nameof(objectData));
        Guard.ThrowIf.Argument.IsNull(viewData, nameof(viewData));
        Guard.ThrowIf.Argument.IsNull(representationFactory, nameof(representationFactory));
        Guard.ThrowIf.Argument.IsNull(creationContext, nameof(creationContext));

        // The view comes from the shared factory as a BodyViewRepresentation, the same type the
        // other ventilation creators request. Nothing from the bend data shapes it in this method,
        // and the value is handed back unchanged. This creator is only picked for bend data in a
        // DWG document.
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
    Type IViewRepresentationCreator.DataType => typeof(IBendVentilationEquipmentData);

    #endregion
}
