/*
 * Turns one variant's drawing data into a composite view representation. Every drawing entry goes
 * through the representation factory under one shared creation context, and the resulting element
 * representations are combined. The whole is then invalidated at once with a CAD controller and a
 * graphic controller built from the same environment and database provider. The context mixes
 * injected providers with parts of the project context.
 */
using Eldeza.AutomaticTraceRouting.BasicData;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadObjectInheritors;
using Eldeza.CadPlatform.Drawing;
using Eldeza.CadSimplifiedServicesForDrawing;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantsPreviewSession;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentAutomaticTraceViewRepresentationCreator : IConcurrentAutomaticTraceViewRepresentationCreator
{
    private readonly IConcurrentRepresentationFactory _representationFactory;
    private readonly IConcurrentTextStyleToObjectIdConverter _textStyleToObjectIdConverter;
    private readonly IConcurrentClipSourceBlockProvider _clipSourceBlockProvider;
    private readonly IConcurrentJointElementGripsProvider _jointElementGripsProvider;
    private readonly IConcurrentRepresentationCreationContextProvider _representationCreationContextProvider;

    public ConcurrentAutomaticTraceViewRepresentationCreator(
        IConcurrentRepresentationFactory representationFactory,
        IConcurrentTextStyleToObjectIdConverter textStyleToObjectIdConverter,
        IConcurrentClipSourceBlockProvider clipSourceBlockProvider,
        IConcurrentJointElementGripsProvider jointElementGripsProvider,
        IConcurrentRepresentationCreationContextProvider representationCreationContextProvider)
    {
        ThrowIf.Argument.IsNull(clipSourceBlockProvider);
        ThrowIf.Argument.IsNull(textStyleToObjectIdConverter);
        ThrowIf.Argument.IsNull(representationFactory);
        ThrowIf.Argument.IsNull(jointElementGripsProvider);
        ThrowIf.Argument.IsNull(representationCreationContextProvider);

        _representationFactory = representationFactory;
        _textStyleToObjectIdConverter = textStyleToObjectIdConverter;
        _clipSourceBlockProvider = clipSourceBlockProvider;
        _jointElementGripsProvider = jointElementGripsProvider;
        _representationCreationContextProvider = representationCreationContextProvider;
    }

    public IAutomaticTraceViewRepresentation CreateAndInvalidate(
        CadPlatform.CadEnvironment cadEnvironment,
        AutomaticTraceDrawingData traceDrawingData,
        IEntityDatabaseProvider entityDatabaseProvider,
        IDataCacheEntry<ISpaceDwgViewData> dwgViewDataEntry)
    {
        // CadEnvironment is a struct checked through IsInitialized, so a default value is rejected
        // rather than a null.
        ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized);
        ThrowIf.Argument.IsNull(traceDrawingData);
        ThrowIf.Argument.IsNull(dwgViewDataEntry);
        ThrowIf.Argument.IsNull(entityDatabaseProvider);

        // Sized to the entry count, which is an upper bound because entries the factory cannot
        // represent are dropped.
        var elementRepresentationsBuilder =
            ConstantList.CreateBuilder<IViewRepresentation>(traceDrawingData.Entries.Count);

        // Layer overrides are disabled in preview; the table block preparers are the project's, a
        // route holding no tables.
        var projectContext = _representationCreationContextProvider.Context;
        var context = new RepresentationCreationContext(
            NullProductInstanceLayerProvider.Instance,
            _clipSourceBlockProvider,
            projectContext.TableReferenceBlockPreparerFactory,
            projectContext.DocumentationRegisterBlockPreparerFactory,
            projectContext.TableInStampLayoutWriter,
            _jointElementGripsProvider);

        // The same context object serves every entry of this variant, and the built list keeps the
        // entry order.
        foreach (var entryData in traceDrawingData.Entries)
        {
            // Entries for which TryCreateViewRepresentation returns false are skipped without
            // error; from ten entries of which two fail, eight element representations are
            // combined.
            if (_representationFactory.TryCreateViewRepresentation(dwgViewDataEntry, entryData, context,
                    out var elementRepresentation))
            {
                elementRepresentationsBuilder.Add(elementRepresentation);
            }
        }

        // The composite keeps the data cache entry together with the element list.
        var representation = new AutomaticTraceViewRepresentation(dwgViewDataEntry,
            elementRepresentationsBuilder.MoveToConstant());

        // Both controllers use the caller's environment and database provider, so invalidation
        // works on the database provider passed in by the preview session creator.
        var cadController = new CadController(cadEnvironment, entityDatabaseProvider);
        var graphicController = CreateGraphicController(cadEnvironment, entityDatabaseProvider, dwgViewDataEntry);
        // Invalidate runs before the representation is returned, so callers always receive one
        // that is already invalidated; this is the step the second half of the method name refers
        // to.
        representation.Invalidate(cadController, graphicController);

        return representation;
    }

    /// <summary>
    /// Builds the graphic controller for one invalidation; a new one is made on every
    /// CreateAndInvalidate call.
    /// </summary>
    private Eldeza.CadViewEntities.GraphicController CreateGraphicController(
        Eldeza.CadPlatform.CadEnvironment cadEnvironment,
        IEntityDatabaseProvider entityDatabaseProvider,
        IDataCacheEntry<ISpaceDwgViewData> dwgViewDataEntry)
    {
        // The MText creator resolves text styles through a TextStyleToObjectIdConverter that pairs
        // the caller's database provider with the injected converter, and it also receives the
        // data cache entry.
        var mTextCreator = new NotImplementedEldezaMTextCreator(
            new TextStyleToObjectIdConverter(entityDatabaseProvider, _textStyleToObjectIdConverter),
            dwgViewDataEntry);

        // GraphicControllerCreator.CreateForDrawingWithMaxPrecision receives the same environment
        // and cache entry as the representation.
        return GraphicControllerCreator.CreateForDrawingWithMaxPrecision(cadEnvironment,
            mTextCreator, dwgViewDataEntry);
    }
}
