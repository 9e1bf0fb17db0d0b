/*
 * Creates MText entities in a destination model space and wraps each in a PersistentMText. Every
 * wrapper is kept in a list, so disposing the creator disposes them all. That erases texts never
 * submitted and closes the rest. The registrator below registers the creator as itself, per
 * request, in the project lifetime scope.
 */
using IGiWorldDraw = Eldeza.CadViewEntities.IGiWorldDraw;
using IGiWorldGeometry = Eldeza.CadViewEntities.IGiWorldGeometry;
using IGiGeometry = Eldeza.CadViewEntities.IGiGeometry;
using IGiSubEntityTraits = Eldeza.CadViewEntities.IGiSubEntityTraits;
using GiSubEntityTraitsCookie = Eldeza.CadViewEntities.GiSubEntityTraitsCookie;
using MTextData = Prisarix.CadInterop.Objects.Primitives.MText.MTextData;
using GraphicController = Eldeza.CadViewEntities.GraphicController;
using System;
using System.Collections.Generic;
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.CadViewEntities;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Objects.Primitives.MText;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.CadExportToDwg.Commands.MText;

internal sealed class PersistentMTextCreator : MTextCreatorBase, IDisposable
{
    private readonly IDbBlockTableRecord _destinationModelSpace;
    /// <summary>
    /// This list owns the wrappers, and Dispose walks it to release each one.
    /// </summary>
    private readonly List<PersistentMText> _textsToDispose = new();

    public PersistentMTextCreator(
        IDbBlockTableRecord destinationModelSpace,
        ITextStyleToObjectIdConverter textStyleToObjectIdConverter,
        IDataCacheEntry<ISpaceDwgViewData> spaceDwgViewData)
        : base(textStyleToObjectIdConverter, spaceDwgViewData)
    {
        // The base constructor has already received these arguments, so these checks run only
        // after it finishes.
        Guard.ThrowIf.Argument.IsNull(spaceDwgViewData, nameof(spaceDwgViewData));
        Guard.ThrowIf.Argument.IsNull(textStyleToObjectIdConverter, nameof(textStyleToObjectIdConverter));
        Guard.ThrowIf.Argument.IsNull(destinationModelSpace, nameof(destinationModelSpace));
        _destinationModelSpace = destinationModelSpace;
    }

    protected override IMText TryCreate(MTextData mTextData, PositiveScalar dwgScale)
    {
        Guard.ThrowIf.Argument.IsNull(mTextData, nameof(mTextData));
        // A new entry is requested from the model space; if the factory returns null, the ?. skips
        // Append and null is returned.
        var cadMText = CadPrimitivesFactory.TryCreateMText(_destinationModelSpace.NewEntry<IDbMText>(), mTextData)
            ?.Append();
        if (cadMText == null)
        {
            return null;
        }

        // The wrapper is only created and tracked after Append succeeded, so only appended
        // entities are erased or closed later.
        var mText = new PersistentMText(cadMText, dwgScale);
        _textsToDispose.Add(mText);
        return mText;
    }

    /// <summary>
    /// Dispose walks the whole list and does not clear it, so each later call disposes the same
    /// texts again.
    /// </summary>
    public void Dispose()
    {
        foreach (var mText in _textsToDispose)
        {
            mText.Dispose();
        }
    }
}

[CustomRegistrator]
internal sealed class PersistentMTextCreatorRegistrator : ICustomRegistrator<IProjectLifetimeTag>
{
    /// <summary>
    /// A new creator is built on each request, so every export gets its own list of texts to
    /// release.
    /// </summary>
    public IReadOnlyList<IRegistration<IProjectLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider) =>
        new[]
        {
            new AsSelfPerRequestRegistration<IProjectLifetimeTag>(typeof(PersistentMTextCreator))
        };
}
