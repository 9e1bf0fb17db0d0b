/*
 * Prepares a destination database for a view export. The short overload sets the line type scale
 * from the view's document scale, then loads line types, creates text styles and creates layers
 * according to the projection flag, in that order. The longer overload first copies the layer
 * records returned by the source layer table into the destination, replacing layers with the same
 * name. It then runs the short overload, so layer creation runs after the clone.
 */
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadPlatform.Drawing;
using Eldeza.CadViewEntities.Layers;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadExportToDwg.Commands.ViewExporter;

/// <inheritdoc cref="IConcurrentExportingDatabasePropertiesSetter"/>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentExportingDatabasePropertiesSetter : IConcurrentExportingDatabasePropertiesSetter
{
    #region Private fields

    private readonly IConcurrentEldezaLayersCreator _eldezaLayersCreator;
    private readonly IConcurrentLineTypeLoader _lineTypeLoader;
    private readonly IConcurrentTextStyleCreator _textStyleCreator;

    #endregion

    #region Constructors

    /// <summary>
    /// Инициализирует новый экземпляр класса  <see cref="ConcurrentExportingDatabasePropertiesSetter"/>.
    /// </summary>
    /// <param name="eldezaLayersCreator">Создатель слоёв с цветами ELDEZA.</param>
    /// <param name="lineTypeLoader">Загрузчик видов линий.</param>
    /// <param name="textStyleCreator">Создатель текстовых стилей.</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="eldezaLayersCreator"/>, <paramref name="lineTypeLoader"/> или <paramref name="textStyleCreator"/> имеет значение NULL.
    /// </exception>
    public ConcurrentExportingDatabasePropertiesSetter(IConcurrentEldezaLayersCreator eldezaLayersCreator, IConcurrentLineTypeLoader lineTypeLoader,
        IConcurrentTextStyleCreator textStyleCreator)
    {
        Guard.ThrowIf.Argument.IsNull(eldezaLayersCreator);
        Guard.ThrowIf.Argument.IsNull(lineTypeLoader);
        Guard.ThrowIf.Argument.IsNull(textStyleCreator);

        _eldezaLayersCreator = eldezaLayersCreator;
        _lineTypeLoader = lineTypeLoader;
        _textStyleCreator = textStyleCreator;
    }

    #endregion

    #region Implementation of IConcurrentExportingDatabasePropertiesSetter

    /// <inheritdoc cref="IConcurrentExportingDatabasePropertiesSetter.SetUpDestinationDatabase(CadDatabaseCookie,OpenCadObjectService,IDataCacheEntry{ISpaceDwgViewData})"/>
    public void SetUpDestinationDatabase(CadDatabaseCookie destinationDatabase, OpenCadObjectService openService,
        IDataCacheEntry<ISpaceDwgViewData> viewData)
    {
        Guard.ThrowIf.Argument.IsNull(viewData);
        Guard.ThrowIf.Argument.IsNull(destinationDatabase);

        // The line type scale is taken from the view data, falling back to a default scale when
        // the view provides none.
        destinationDatabase.SetLtScale(viewData.GetDocumentScaleOrDefault());

        _lineTypeLoader.TryLoadLineTypes(destinationDatabase, openService);
        _textStyleCreator.CreateTextStyles(openService, destinationDatabase);
        // Layers are created last, and their creation depends on whether the view is shown as a
        // projection.
        _eldezaLayersCreator.CreateAllLayers(openService, destinationDatabase, viewData.GetShowProjection());
    }

    /// <inheritdoc cref="IConcurrentExportingDatabasePropertiesSetter.SetUpDestinationDatabase(CadDatabaseCookie,CadDatabaseCookie,OpenCadObjectService,IDataCacheEntry{ISpaceDwgViewData})"/>
    public void SetUpDestinationDatabase(CadDatabaseCookie destinationDatabase, CadDatabaseCookie sourceDatabase, OpenCadObjectService openService,
        IDataCacheEntry<ISpaceDwgViewData> viewData)
    {
        Guard.ThrowIf.Argument.IsNull(sourceDatabase);
        Guard.ThrowIf.Argument.IsNull(viewData);
        Guard.ThrowIf.Argument.IsNull(destinationDatabase);

        // Cloning happens before the common setup, so the layer creation step at its end finds the
        // destination already holding the source layers.
        CloneLayers(destinationDatabase, sourceDatabase, openService);

        SetUpDestinationDatabase(destinationDatabase, openService, viewData);
    }

    #endregion

    #region Private methods

    // Велик риск того, что во время экспорта пользователь удалит какой-то слой у себя в чертеже - многопоточная версия API не дает 
    // осуществить надлежащую проверку на удаление объектов, она просто выполнит WblockCloneObjects, в результате экспорт будет вываливаться в get_invalid_id 
    private static void CloneLayers(CadDatabaseCookie destinationDatabase, CadDatabaseCookie sourceDatabase, OpenCadObjectService openService)
    {
        using var layerTableCookie = openService.OpenLayerTableOrThrow(sourceDatabase, OpenMode.ForRead);
        // The ids are read while the source layer table is open; the cookie is disposed when the
        // method ends, after the clone call.
        ObjectId[] objectsToClone = layerTableCookie.Object.GetTableRecords(true);
        // The destination layer table becomes the owner of the cloned records; the read-only view
        // of the destination cookie is enough to get its id.
        ObjectId acDbLayerTableId = ((CadDatabaseReadonlyCookie)destinationDatabase).GetLayerTableId();
        // Replace overwrites destination layers that share a name with a source layer, and error
        // reporting is turned off; the returned value is discarded.
        _ = sourceDatabase.WblockCloneObjects(objectsToClone, acDbLayerTableId, destinationDatabase, DuplicateRecordCloning.Replace, reportError: false);
    }
    #endregion
}
