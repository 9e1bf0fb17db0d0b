/*
 * Builds a DwgExportViewRepresentationInvalidator for one view export. It takes the open service
 * and source database from the given environment and provider, reads that database's text styles
 * and layer data, and wires them together with a new MText creator. The two injected collaborators
 * are held for the factory's lifetime. Everything derived from the source database is built anew
 * on each Create call, so an invalidator reflects the source database as it stood when it was
 * created.
 */
using Eldeza.CadExportToDwg.Commands.MText;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadObjectInheritors;
using Eldeza.CadPlatform.Drawing;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.Layers;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadExportToDwg.Commands.ViewExporter;

/// <inheritdoc cref="IConcurrentDwgExportViewRepresentationInvalidatorFactory"/>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentDwgExportViewRepresentationInvalidatorFactory : IConcurrentDwgExportViewRepresentationInvalidatorFactory
{
    #region Private fields

    /// <summary>
    /// Produces the PersistentMTextCreator from the destination block record, a text style
    /// converter and the view data, bound to the lifetime passed into Create.
    /// </summary>
    private readonly IFactory<IDbBlockTableRecord, ITextStyleToObjectIdConverter, IDataCacheEntry<ISpaceDwgViewData>, PersistentMTextCreator>
        _mTextCreatorFactory;

    private readonly IConcurrentLayerNameProvider _layerNameProvider;

    #endregion

    #region Constructors

    /// <summary>
    ///  Инициализирует новый экземпляр класса <see cref="ConcurrentDwgExportViewRepresentationInvalidatorFactory"/>.
    /// </summary>
    /// <param name="mTextCreatorFactory">Фабрика создания объекта <see cref="PersistentMTextCreator"/>.</param>
    /// <param name="layerNameProvider">Поставщик имён слоёв.</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="mTextCreatorFactory"/> или <paramref name="layerNameProvider"/> имеет значение NULL.
    /// </exception>
    public ConcurrentDwgExportViewRepresentationInvalidatorFactory(
        IFactory<IDbBlockTableRecord, ITextStyleToObjectIdConverter, IDataCacheEntry<ISpaceDwgViewData>, PersistentMTextCreator> mTextCreatorFactory,
        IConcurrentLayerNameProvider layerNameProvider)
    {
        Guard.ThrowIf.Argument.IsNull(layerNameProvider);
        Guard.ThrowIf.Argument.IsNull(mTextCreatorFactory);

        _mTextCreatorFactory = mTextCreatorFactory;
        _layerNameProvider = layerNameProvider;
    }

    #endregion

    #region Implementation of IConcurrentDwgExportViewRepresentationInvalidatorFactory

    /// <inheritdoc cref="IConcurrentDwgExportViewRepresentationInvalidatorFactory.Create"/>
    public DwgExportViewRepresentationInvalidator Create(ILifetime lifetime, CadEnvironment cadEnvironment,
        IEntityDatabaseProvider entityDatabaseProvider, IDataCacheEntry<ISpaceDwgViewData> spaceDwgViewData,
        IDbBlockTableRecord destinationModelSpace)
    {
        // CadEnvironment is a struct, so a default value is rejected through its IsInitialized
        // flag rather than by a null check.
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
        Guard.ThrowIf.Argument.IsNull(entityDatabaseProvider);
        Guard.ThrowIf.Argument.IsNull(spaceDwgViewData);
        Guard.ThrowIf.Argument.IsNull(destinationModelSpace);
        Guard.ThrowIf.Argument.IsNull(lifetime);

        var openService = cadEnvironment.OpenCadObjectService;
        CadDatabaseCookie sourceDatabase = entityDatabaseProvider.GetDatabase();
        // Text style ids come from the source database, not the destination one, and are wrapped
        // in a converter that the MText creator uses to map text styles to object ids.
        var textStyleIds = DatabaseTextStyleIds.Read(openService, sourceDatabase);

        var textStyleToObjectIdConverter = new SnapshotTextStyleToObjectIdConverter(textStyleIds);
        var mTextCreator = _mTextCreatorFactory.Create(lifetime, destinationModelSpace, textStyleToObjectIdConverter, spaceDwgViewData);

        // Layer data is gathered from the same source database through the same open service and
        // handed to the invalidator together with the shared layer name provider.
        LayersDataForRepresentationsDrawing layersData = LayerUtils.CollectLayersDataForRepresentationsDrawing(openService, sourceDatabase);

        return new DwgExportViewRepresentationInvalidator(cadEnvironment, entityDatabaseProvider, mTextCreator, spaceDwgViewData, _layerNameProvider,
            layersData);
    }

    #endregion
}
