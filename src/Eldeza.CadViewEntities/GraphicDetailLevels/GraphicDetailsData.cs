using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities.GraphicDetailLevels;


/// <summary>Provides the identifier and the geometry of a viewport of a CAD document.</summary>
public readonly record struct CadViewport(
    nuint CadViewportId,
    ViewportGeometry Geometry)
{
    /// <summary>
    /// Creates a copy of this instance with the transformation from
    /// the content coordinate system to the viewport coordinate system,
    /// which is defined by the given <paramref name="contentTransformation"/>.
    /// </summary>
    public CadViewport ForContent(in TransformationMatrixStruct contentTransformation)
    {
        // The copy keeps the viewport identifier and replaces only the geometry, so this instance
        // is never changed.
        var copy = this;
        // The geometry maps content coordinates to viewport coordinates through the given
        // transformation, which is passed by reference to avoid copying the matrix.
        copy = copy with { Geometry = Geometry.ForContent(in contentTransformation) };
        return copy;
    }
}

/// <summary>
/// Provides a key for the collection that holds the information of the viewports and reference clipping areas, which has been obtained
/// during the synchronization of the model representation in one of the CAD documents when it is included as an underlayer into another CAD document.
/// </summary>
/// <param name="TargetCadViewportId">
/// The identifier of the viewport of the CAD document into which the underlayer drawing is attached.
/// </param>
/// <param name="SourceClipReferencePath">
/// A path of references including the indentifier of the CAD document into which the underlayer drawing is attached as the first element and
/// possibly the reference identifier of the model that this instance represents, which persists if the model is referenced by more than one model.
/// </param>
public readonly record struct ClipReferenceViewportKey(
    nuint TargetCadViewportId,
    ClipReferencePath SourceClipReferencePath);

/// <summary>Provides the values of a viewport and reference clipping area together with its key.</summary>
public readonly record struct ClipReferenceViewport(
    ClipReferenceViewportKey Key,
    ViewportGeometry Geometry);

/// <summary>
/// Provides a path of clip references formed by the identifiers of the families.
/// </summary>
/// <remarks>The type is immutable and uses the <see cref="ConstantList{T}"/> as a backing collection.</remarks>
public readonly partial struct ClipReferencePath : IEquatable<ClipReferencePath>
{
    /// <summary>
    /// Two paths are equal when they hold the same family identifiers in the same order; the list
    /// is never changed after construction.
    /// </summary>
    private readonly ConstantList<FamilyId> _clipReferenceFamilyIds;
    /// <summary>
    /// The hash is computed once here because the backing list cannot change, so every later lookup
    /// reuses it.
    /// </summary>
    private readonly int _hashCode;

    /// <summary>Initializes a new instance of the <see cref="ClipReferencePath"/> type.</summary>
    /// <param name="clipReferenceFamilyIds">The list of identifiers of the families that form a path of clip references.</param>
    public ClipReferencePath(ConstantList<FamilyId> clipReferenceFamilyIds)
    {
        // A default ConstantList is rejected, so a path built through this constructor always has
        // a valid backing list.
        Guard.ThrowIf.Argument.IsStructNotInitialized(clipReferenceFamilyIds.IsValid, nameof(clipReferenceFamilyIds));

        _clipReferenceFamilyIds = clipReferenceFamilyIds;
        // Equals compares this cached hash first and walks both sequences only when the hashes
        // match.
        _hashCode = ConstantListUtils.GetHashCode(clipReferenceFamilyIds);
    }

    /// <summary>The identifiers of the families that form the path, in order.</summary>
    public ConstantList<FamilyId> ClipReferenceFamilyIds => _clipReferenceFamilyIds;

    /// <summary>
    /// Compares the value of the this instance to another instance of the <see cref="ClipReferencePath"/> type
    /// and returns an indication of their equality.
    /// </summary>
    /// <param name="other">The value to compare with this instance.</param>
    /// <returns>
    /// <see langword="true"/> if the value of <paramref name="other"/> is the same as the value of this instance; otherwise, <see langword="false"/>.
    /// </returns>
    public bool Equals(ClipReferencePath other)
     => _hashCode == other._hashCode && ClipReferenceFamilyIds.SequenceEqual(other.ClipReferenceFamilyIds);

    /// <summary>Indicates whether this instance and a specified object are equal.</summary>
    /// <param name="obj">Another object to compare to.</param>
    /// <returns><see langword="true"/> if <paramref name="obj"/> and this instance are the same type and represent the same value; otherwise, <see langword="false"/>.</returns>
    public override bool Equals([NotNullWhen(true)] object? obj)
        => obj is ClipReferencePath other && Equals(other);
    
    /// <summary>Returns the hash code for this instance.</summary>
    /// <returns>A 32-bit signed integer hash code.</returns>
    public override int GetHashCode()
        => _hashCode;

    /// <summary>
    /// Compares the value of this instance to another instance of the <see cref="ClipReferencePath"/> type
    /// and returns an indication of their equality.
    /// </summary>
    /// <param name="left">A value to compare with the value of <paramref name="right"/> instance.</param>
    /// <param name="right">A value to compare with the value of <paramref name="left"/> instance.</param>
    /// <returns>
    /// <see langword="true"/> if the value of <paramref name="left"/> is the same as the value of <paramref name="right"/>;
    /// otherwise, <see langword="false"/>.
    /// </returns>
    public static bool operator ==(ClipReferencePath left, ClipReferencePath right) => left.Equals(right);

    /// <summary>
    /// Compares the value of this instance to another instance of the <see cref="ClipReferencePath"/> type
    /// and returns an indication of their difference.
    /// </summary>
    /// <param name="left">A value to compare with the value of <paramref name="right"/> instance.</param>
    /// <param name="right">A value to compare with the value of <paramref name="left"/> instance.</param>
    /// <returns>
    /// <see langword="true"/> if the value of <paramref name="left"/> differs from the value of <paramref name="right"/>;
    /// otherwise, <see langword="false"/>.
    /// </returns>
    public static bool operator !=(ClipReferencePath left, ClipReferencePath right) => left.Equals(right) is false;
}
