using Eldeza.Api.Repository.Components;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Eldeza.Repeater;
using Prisarix.Guard;
using System.Collections.Generic;
using System.Linq;

namespace Eldeza.Api.Repository;

/// <summary>
/// A higher level methods for creating repeaters.
/// </summary>
public sealed class ApiRepeaterFactory
{
    private readonly IRepeaterProvider _repeaterProvider;

    /// <summary>
    /// Ctor.
    /// </summary>
    public ApiRepeaterFactory()
        : this(ApplicationScope.ResolverAccess)
    { }

    /// <summary>
    /// Ctor.
    /// </summary>
    internal ApiRepeaterFactory(ComponentResolverAccess resolverAccess)
    {
        _repeaterProvider = resolverAccess.Resolve<IRepeaterProvider>();
    }

    /// <summary>
    /// Finds an existing repeater of the given segment or creates a new one
    /// (see <see cref="IRepeaterProvider.FindOrCreateRepeater(RepositoryWriteAccess, IProduct, out bool)"/>).
    /// </summary>
    /// <param name="access">A write access to the repository the repeater is stored in.</param>
    /// <param name="segment">The product of a segment (see <see cref="ApiParametricLinearSegmentFactory.
    /// CreateLinearSegmentProductWithConnectionPoints"/>) the repeater belongs to.</param>
    /// <param name="newRepeaterCreated">When this method returns, equals true when a new repeater was created,
    /// or false when an existing one was found.</param>
    public IProduct FindOrCreateRepeater(RepositoryWriteAccess access,
                                         IProduct segment,
                                         out bool newRepeaterCreated)
    {
        Guard.ThrowIf.Argument.IsNull(segment, nameof(segment));
        // Only products built as linear segments are accepted: they must have a space graphic
        // model and a linear volume, with no graphic family of their own.
        ThrowIfNotLinearSegment(segment);
        return _repeaterProvider.FindOrCreateRepeater(access, segment, true, out newRepeaterCreated);
    }

    /// <summary>
    /// Unconditionally creates a new repeater of the given segment (see <see
    /// cref="FindOrCreateRepeater(RepositoryWriteAccess, IProduct, out bool)"/>).
    /// </summary>
    /// <param name="access">A write access to the repository the repeater is stored in.</param>
    /// <param name="segment">The product of a segment (see <see cref="ApiParametricLinearSegmentFactory.
    /// CreateLinearSegmentProductWithConnectionPoints"/>) the repeater belongs to.</param>
    public IProduct CreateRepeater(RepositoryWriteAccess access,
                                   IProduct segment)
    {
        Guard.ThrowIf.Argument.IsNull(segment, nameof(segment));
        ThrowIfNotLinearSegment(segment);
        return _repeaterProvider.CreateRepeater(access, segment, true);
    }

    /// <summary>
    /// Finds all repeaters of the given segment (see <see cref="FindOrCreateRepeater(RepositoryWriteAccess, IProduct, out bool)"/>).
    /// </summary>
    /// <param name="access">A write access to the repository the repeaters are stored in.</param>
    /// <param name="segment">The product of a segment the repeaters belong to.</param>
    public IReadOnlyList<IProduct> FindRepeaters(RepositoryWriteAccess access,
                                                 IProduct segment)
    {
        Guard.ThrowIf.Argument.IsNull(access, nameof(access));
        Guard.ThrowIf.Argument.IsNull(segment, nameof(segment));

        // The result is copied into a list so callers get a stable snapshot and not a lazy
        // sequence over the repository.
        return _repeaterProvider.FindRepeaters(access, segment).ToList();
    }

    /// <summary>
    /// These are precondition failures and not argument errors, because the segment is not null but
    /// has the wrong shape.
    /// </summary>
    private static void ThrowIfNotLinearSegment(IProduct segment)
    {
        Guard.ThrowIf.Precondition.Failed(segment.ContainsPredefinedFamilies<ISpaceGraphicModel>(),
                                          "Segment does not contain a space graphic model");
        Guard.ThrowIf.Precondition.Failed(segment.ContainsPredefinedFamilies<ILinearVolume>(),
                                          "Segment does not contain a linear volume");

        // Graphics on the segment itself are rejected because they are expected only as a nested
        // product instance.
        Guard.ThrowIf.Precondition.Failed(!segment.ContainsPredefinedFamilies<IGraphic>(),
                                          "Segment contains its own graphics; graphics must be a nested instance of the segment");
    }
}
