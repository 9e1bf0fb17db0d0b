/*
 * An immutable value holding a connection point's placement matrix, profile type, width, height
 * and slot count. The matrix translation is the position, and its Z axis is the direction. The
 * matrix operations return new values with the same profile, sizes and slot count. IsInitialized
 * separates constructed values from default(struct), and equality treats two default values as
 * equal.
 */
using System;
using Eldeza.ModelsRepository.DataProvider;
using JetBrains.Annotations;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary> Represents connection point parameters. </summary>
[StructShouldBeCheckedBeforeUse(nameof(IsInitialized))]
public readonly struct ConnectionPointParameters : IConnectionPoint, IEquatable<ConnectionPointParameters>
{
    /// <summary>
    /// The matrix is the identity, and the stored slot count is the effective one, so a non-circle
    /// with 4 slots stores 0.
    /// </summary>
    public ConnectionPointParameters(ISpaceConnectionPoint connection)
        : this(TransformationMatrix.Identity, connection.Profile, connection.Width, connection.Height, connection.GetActualAlignmentSlotsCount())
    {
        Guard.ThrowIf.Argument.IsNull(connection, nameof(connection));
    }

    /// <summary>
    /// Also stores the effective slot count rather than the raw AlignmentSlotCount.
    /// </summary>
    public ConnectionPointParameters(TransformationMatrix transformationMatrix, IConnectionPoint connection)
        : this(transformationMatrix, connection.Profile, connection.Width, connection.Height, connection.GetActualAlignmentSlotsCount())
    {
        Guard.ThrowIf.Argument.IsNull(transformationMatrix, nameof(transformationMatrix));
        Guard.ThrowIf.Argument.IsNull(connection, nameof(connection));
    }

    /// <summary>
    /// Every other constructor and every operation ends here, which is what sets IsInitialized.
    /// </summary>
    public ConnectionPointParameters(TransformationMatrix matrix, PipeProfileType profile, Length width, Length height, uint alignmentSlotCount)
    {
        Guard.ThrowIf.Argument.IsNull(height, nameof(height));
        Guard.ThrowIf.Argument.IsNull(width, nameof(width));
        Guard.ThrowIf.Argument.IsNull(matrix, nameof(matrix));
        Matrix = matrix;
        Profile = profile;
        Width = width;
        Height = height;
        AlignmentSlotCount = alignmentSlotCount;
        IsInitialized = true;
    }

    public TransformationMatrix Matrix { get; }

    public Position3D Position => Matrix.Translation;

    public Vector3 Direction => Matrix.ZAxis;

    public PipeProfileType Profile { get; }

    public Length Width { get; }

    public Length Height { get; }

    public uint AlignmentSlotCount { get; }

    /// <summary> Gets a value indicating whether this instance is initialized. </summary>
    public bool IsInitialized { get; }

    /// <summary>
    /// Negating X and Z while keeping Y is a half turn about the local Y axis. The direction flips,
    /// the frame keeps its handedness, and the position and sizes stay the same.
    /// </summary>
    public ConnectionPointParameters RevertZDirectionAroundY()
    {
        var position = Matrix.Translation;
        var negatedXAxis = -Matrix.XAxis;
        var yAxis = Matrix.YAxis;
        var negatedZAxis = -Matrix.ZAxis;

        var result = new TransformationMatrix(position, negatedXAxis, yAxis, negatedZAxis);
        return new ConnectionPointParameters(result, Profile, Width, Height, AlignmentSlotCount);
    }

    [Pure]
    public ConnectionPointParameters Transform(TransformationMatrix transformation)
    {
        Guard.ThrowIf.Argument.IsNull(transformation, nameof(transformation));

        // The given transformation multiplies on the left of the current matrix, so this order of
        // operands must be kept.
        return new ConnectionPointParameters(transformation * Matrix, Profile, Width, Height, AlignmentSlotCount);
    }

    [Pure]
    public ConnectionPointParameters ChangeTranslation(in Position3D translation)
        => new(new TransformationMatrix(translation, Matrix.XAxis, Matrix.YAxis, Matrix.ZAxis), Profile, Width, Height, AlignmentSlotCount);

    #region Производные от object

    /// <inheritdoc />
    public bool Equals(ConnectionPointParameters other)
    {
        // Two default values are equal, and a default value never equals an initialized one.
        if (!other.IsInitialized && !IsInitialized)
            return true;

        if (!other.IsInitialized || !IsInitialized)
            return false;

        // The fields are compared exactly, without an epsilon tolerance.
        return Matrix.Equals(other.Matrix)
            && Profile == other.Profile
            && Width.Equals(other.Width)
            && Height.Equals(other.Height)
            && AlignmentSlotCount == other.AlignmentSlotCount;
    }

    /// <inheritdoc />
    public override bool Equals(object? obj)
    {
        return obj is ConnectionPointParameters other && Equals(other);
    }

    /// <inheritdoc />
    public override int GetHashCode()
        => HashCode.Combine(Matrix, (int)Profile, Width, Height, AlignmentSlotCount);

    public static bool operator==(ConnectionPointParameters left, ConnectionPointParameters right) => left.Equals(right);

    public static bool operator!=(ConnectionPointParameters left, ConnectionPointParameters right) => !left.Equals(right);

    #endregion
}
