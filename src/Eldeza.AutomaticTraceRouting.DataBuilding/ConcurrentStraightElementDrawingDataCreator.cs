/*
 * Builds drawing data for a straight trace element. The trace description of the element's product
 * is requested first. If no description is available, the call fails with a message naming the
 * product. Otherwise the begin and end connection point parameters, the transformation and the
 * length are packed into a linear volume. That volume is handed to the drawable families data
 * creator, which produces the returned entry.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.RouteTrace;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.AutomaticTraceRouting.DataBuilding;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentStraightElementDrawingDataCreator : IConcurrentStraightElementDrawingDataCreator
{
    private readonly IConcurrentTraceDescriptionProvider _traceDescriptionProvider;
    private readonly IConcurrentDrawableFamiliesDataCreator _drawableFamiliesDataCreator;

    public ConcurrentStraightElementDrawingDataCreator(
        IConcurrentTraceDescriptionProvider traceDescriptionProvider,
        IConcurrentDrawableFamiliesDataCreator drawableFamiliesDataCreator)
    {
        Guard.ThrowIf.Argument.IsNull(traceDescriptionProvider);
        Guard.ThrowIf.Argument.IsNull(drawableFamiliesDataCreator);

        _traceDescriptionProvider = traceDescriptionProvider;
        _drawableFamiliesDataCreator = drawableFamiliesDataCreator;
    }

    /// <summary>
    /// Per the annotations, result is meaningful only on true and error only on false.
    /// </summary>
    public bool TryCreate(IRepositoryReadAccess readConnection, IReadOnlyProduct product,
        TransformationMatrix transformation, Length length,
        [MaybeNullWhen(false)] out IDataCacheEntry<IDrawableObjectData> result,
        [MaybeNullWhen(true)] out string error)
    {
        Guard.ThrowIf.Argument.IsNull(readConnection);
        Guard.ThrowIf.Argument.IsNull(product);
        Guard.ThrowIf.Argument.IsNull(transformation);
        Guard.ThrowIf.Argument.IsNull(length);

        // This lookup is the only way the method can return false; every other problem comes from
        // the null guards, which throw.
        if (!_traceDescriptionProvider.TryGetTraceProductDescription(product, readConnection,
                out TraceProductDescription? traceDescription))
        {
            result = null;
            error = Resources.Strings.CannotGetTraceParametersFromComponent(product.GetProductName());
            return false;
        }

        // The begin connection point supplies the In profile and sizes, and the end point supplies
        // the Out side. For example, a begin width of 100 and an end width of 200 give InWidth 100
        // and OutWidth 200.
        TracePreviewLinearVolume linearVolume = CreateLinearVolume(traceDescription, transformation, length);

        result = _drawableFamiliesDataCreator.Create(linearVolume, readConnection);
        error = null;
        return true;
    }

    private TracePreviewLinearVolume CreateLinearVolume(TraceProductDescription description,
        TransformationMatrix transformation, Length length)
    {
        ConnectionPointParameters inConnection = description.Geometry.BeginConnectionPoint;
        ConnectionPointParameters outConnection = description.Geometry.EndConnectionPoint;

        return new TracePreviewLinearVolume(transformation, length,
            inConnection.Profile, inConnection.Width, inConnection.Height,
            outConnection.Profile, outConnection.Width, outConnection.Height);
    }

    /// <summary>
    /// A private ILinearVolume that only carries the values passed to its constructor; it does not
    /// belong to any family.
    /// </summary>
    private sealed class TracePreviewLinearVolume : ILinearVolume
    {
        public TracePreviewLinearVolume(TransformationMatrix transformation, Length length,
            PipeProfileType inProfile, Length inWidth, Length inHeight,
            PipeProfileType outProfile, Length outWidth, Length outHeight)
        {
            Guard.ThrowIf.Argument.IsNull(transformation);
            Guard.ThrowIf.Argument.IsNull(length);
            Guard.ThrowIf.Argument.IsNull(inWidth);
            Guard.ThrowIf.Argument.IsNull(inHeight);
            Guard.ThrowIf.Argument.IsNull(outWidth);
            Guard.ThrowIf.Argument.IsNull(outHeight);

            Transformation = transformation;
            Length = length;

            InProfile = inProfile;
            InWidth = inWidth;
            InHeight = inHeight;

            OutProfile = outProfile;
            OutWidth = outWidth;
            OutHeight = outHeight;
        }

        public FamilyId FamilyId { get; } = FamilyId.Empty;
        public TransformationMatrix Transformation { get; }
        public Length Length { get; }
        /// <summary>
        /// Computed on every read by an explicit cast of Length to Distance.
        /// </summary>
        public Distance TargetLength => (Distance)Length;
        /// <summary>
        /// Always true, so every straight element is presented as the last element.
        /// </summary>
        public bool IsLastElement { get; } = true;
        public PipeProfileType InProfile { get; }
        public PipeProfileType OutProfile { get; }
        public Length InWidth { get; }
        public Length InHeight { get; }
        public Length OutWidth { get; }
        public Length OutHeight { get; }
    }
}
