using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary> Represents an instance of a connection point. </summary>
public sealed record ConnectionPointInstance(ConnectionPointParameters Parameters, FamilyId FamilyId)
{
    public ConnectionPointInstance(TransformationMatrix matrix, ISpaceConnectionPoint connection)
        : this(new ConnectionPointParameters(matrix, connection), connection.FamilyId)
    {
        // These checks run after the chained constructor, which already reads connection, so a
        // null argument fails there first.
        Guard.ThrowIf.Argument.IsNull(matrix, nameof(matrix));
        Guard.ThrowIf.Argument.IsNull(connection, nameof(connection));
    }

    /// <summary>
    /// The direction is the matrix Z axis and the position is its translation, so both follow the
    /// matrix whenever it changes.
    /// </summary>
    public TransformationMatrix Matrix => Parameters.Matrix;

    /// <summary> Gets the direction. </summary>
    public Vector3 Direction => Matrix.ZAxis;

    /// <summary> Gets the position. </summary>
    public Position3D Position => Matrix.Translation;
}
