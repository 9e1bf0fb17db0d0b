/*
 * Tests the rules a view clip reference is drawn by. The content scale is the reciprocal of the
 * source document's scale, with a floor at the smallest positive scalar. Each contour error maps
 * to a shared label instance. An error frame is drawn into a recording host draw and its geometry
 * is measured. A label placement is derived from a contour and a text height. Every label is built
 * through a text creator whose inner creation returns null, so no call here depends on measured
 * text.
 */
using System;
using System.Linq;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.EntityTraitsConverters;
using Eldeza.ModelsRepository.BasicData.Resources;
using Eldeza.ModelsRepository.BasicData.ViewReferences;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using CadMTextData = Prisarix.CadInterop.Objects.Primitives.MText.MTextData;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadViewDocuments: the rules a view clip reference is drawn by: the scale its content takes, its error labels
/// and the error frame drawn on the host stand-in.
/// </summary>
public sealed class ViewClipReferenceTests
{
    /// <summary>
    /// Each call builds a new creator; the labels it makes depend on this creator's TryCreate
    /// override returning null.
    /// </summary>
    private static MTextCreator Creator() => new(new MeasuringNothing());

    [Fact]
    public void A_clip_shows_its_source_at_the_reciprocal_of_the_source_documents_scale()
    {
        // With a document scale of 100, the content scale is 1 / 100 = 0.01, compared to twelve
        // decimal places.
        var scale = ClipContentScale.FromDocumentScale(ValueObjectsAccess.PositiveScalar.CreateOrThrow(100));

        Assert.Equal(0.01, (double)scale, 12);
    }

    [Fact]
    public void A_source_scale_whose_reciprocal_is_no_positive_scalar_gives_the_smallest_content_scale()
    {
        // The reciprocal of the largest positive scalar cannot be made a PositiveScalar, so
        // FromDocumentScale falls back to PositiveScalar.MinValue instead of failing.
        Assert.Equal(PositiveScalar.MinValue, ClipContentScale.FromDocumentScale(PositiveScalar.MaxValue));
    }

    [Fact]
    public void Each_contour_error_has_its_own_label_and_an_unknown_error_none()
    {
        var labels = ViewClipReferenceErrorLabels.Create(Creator());

        // Assert.Same checks reference identity: the lookup must hand back the label held on the
        // labels object, not a new label built per call.
        Assert.Same(labels.SelfIntersecting, labels.ForContourError(ClipContourValidationError.SelfIntersecting));
        Assert.Same(labels.Degenerate, labels.ForContourError(ClipContourValidationError.Degenerate));
        // An integer cast to the enum that the lookup does not map must throw
        // ArgumentOutOfRangeException rather than return a default label.
        Assert.Throws<ArgumentOutOfRangeException>(() => labels.ForContourError((ClipContourValidationError)42));
    }

    [Fact]
    public void A_reference_whose_content_has_no_extent_is_drawn_as_an_80_by_16_mm_frame_with_its_label_inside()
    {
        // The recording draw is both the host that receives primitives and the target of the
        // geometry; the assertions below read its Primitives list.
        var host = new RecordingWorldDraw();
        var draw = new GiWorldDraw(host, new GiWorldGeometry(host, new PositiveScalar(1000)), DummyLineTypeToObjectIdConverter.Instance);
        // A default content extent is the "no extent" case, which makes the frame use its fixed
        // size instead of the content's bounds.
        var frame = ViewReferenceErrorFrame.Create(default, ViewReferenceErrorLabel.Create(Creator(), Strings.CyclicViewClipReferenceLabel));

        frame.Draw(draw);

        // Frame geometry is every non-text primitive's points. Width 80 and lowest Y of -16 mean
        // the frame hangs below the origin, and the text's first point must fall within the
        // frame's left half, X from 0 to 40.
        var points = host.Primitives.Where(primitive => primitive.Kind != "Text").SelectMany(primitive => primitive.Points).ToList();
        Assert.Equal(80, points.Max(point => point.X) - points.Min(point => point.X), 6);
        Assert.Equal(-16, points.Min(point => point.Y), 6);
        var text = Assert.Single(host.Primitives, primitive => primitive.Kind == "Text");
        Assert.InRange(text.Points[0].X, 0, 40);
    }

    [Fact]
    public void An_empty_contour_has_no_label_place_and_a_contour_centres_its_label_on_its_bottom()
    {
        var height = Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(2));
        ReadOnlyList<Position3D> contour = ConstantList.Create(Point(0, 0), Point(10, 0), Point(10, 4));

        // For a 10 by 4 contour and a 2 m text height, the test expects a centre of (5, 2, 1) and
        // a target width of 8 m.
        var placement = ViewReferenceLabelPlacement.TryCreate(contour, height);

        // An empty contour yields null, so callers must handle the case of no label place.
        Assert.Null(ViewReferenceLabelPlacement.TryCreate(ConstantList<Position3D>.Empty, height));
        Assert.Equal(new Position3D(Meters(5), Meters(2), Meters(1)), placement!.Center);
        // Widths are compared within Distance.Epsilon, not exactly.
        Assert.True(placement.TargetWidth.Equals(Distance.CreateOrThrow(Meters(8)), Distance.Epsilon));
    }

    private static Meter Meters(double value) => ValueObjectsAccess.Meter.FromMeter(value);

    /// <summary>
    /// Contour points lie in the plane Z = 0.
    /// </summary>
    private static Position3D Point(double x, double y) => new(Meters(x), Meters(y), Meter.Zero);

    /// <summary>
    /// A creator on a view with no data that measures no text, as where the host gives no text.
    /// </summary>
    private sealed class MeasuringNothing() : MTextCreatorBase(new NoTextStyles(), new NoViewData())
    {
        /// <summary>
        /// Returns null for every text and scale, so the creator never gets a host text object.
        /// </summary>
        protected override IMText? TryCreate(CadMTextData mTextData, PositiveScalar dwgScale) => null;
    }

    private sealed class NoTextStyles : ITextStyleToObjectIdConverter
    {
        /// <summary>
        /// Every style, null included, maps to ObjectId.Null.
        /// </summary>
        public ObjectId GetTextStyleId(Eldeza.CadPlatform.Drawing.TextStyle? textStyle) => ObjectId.Null;
    }

    private sealed class NoViewData : IDataCacheEntry<ISpaceDwgViewData>
    {
        public InstanceId Id => default;

        public Type DataIfaceId => typeof(ISpaceDwgViewData);

        /// <summary>
        /// The nullable warning is suppressed, so any reader of this entry's data gets null.
        /// </summary>
        public ISpaceDwgViewData GetData() => null!;
    }
}
