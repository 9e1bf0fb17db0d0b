/*
 * Covers four small rules from basic data. Each clip contour error maps to a message of its own.
 * Only top grips count for the top-grip visitor. A construction placement aligns with another only
 * within a tolerance. Each stamp title block form reports a fixed stamp role.
 */
using System;
using System.Linq;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.ViewReferences;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// Eldeza.ModelsRepository.BasicData's subfolders: clip contour error messages, the top-grip rule, construction placement alignment,
/// the stamp role of each title block form.
/// </summary>
public sealed class BasicDataDocumentationTests
{
    [Fact]
    public void Each_clip_contour_error_has_its_own_message_and_an_unknown_one_throws()
    {
        // Every defined enum value is turned into its message, so adding a value without a message
        // breaks the count below.
        string[] messages = Enum.GetValues<ClipContourValidationError>().Select(e => e.ToMessage()).ToArray();

        // Four distinct non-empty messages are expected, one per defined error.
        Assert.Equal(4, messages.Distinct().Count(m => !string.IsNullOrEmpty(m)));
        // A cast value outside the defined set must throw rather than fall back to a default
        // message.
        Assert.Throws<ArgumentOutOfRangeException>(() => ((ClipContourValidationError)9).ToMessage());
    }

    [Fact]
    public void Only_top_vertex_and_edge_grips_are_top_grips()
    {
        var visitor = new ClipGripTopVisitor();

        // The edge call passes true and counts as a top grip. The vertex call passes false and
        // does not, and panning the content is not a grip at all.
        Assert.True(visitor.VisitEdge(0, 1, true));
        Assert.False(visitor.VisitVertex(0, false));
        Assert.False(visitor.VisitPanContent());
    }

    [Fact]
    public void A_placement_aligns_within_the_tolerance_only()
    {
        // The X axis is (1, dy, 0), a slight tilt away from identity that grows with dy.
        TransformationMatrix Turned(double dy) =>
            new(Position3D.Zero, new Vector3(1, dy, 0), new Vector3(0, 1, 0), new Vector3(0, 0, 1));

        // A tilt of 0.00001 still aligns and 0.01 does not, so the tolerance lies between the two.
        Assert.True(ConstructionPlacements.AlignsWith(Turned(0.00001), TransformationMatrix.Identity));
        Assert.False(ConstructionPlacements.AlignsWith(Turned(0.01), TransformationMatrix.Identity));
    }

    [Fact]
    public void Each_title_block_form_has_the_role_its_attribute_gives()
    {
        Assert.Equal(StampRole.Title, StampTitleBlockForm.Title.GetRole());
        Assert.Equal(StampRole.Main, StampTitleBlockForm.Form5.GetRole());
        Assert.Equal(StampRole.Continuation, StampTitleBlockForm.Form6.GetRole());
    }
}
