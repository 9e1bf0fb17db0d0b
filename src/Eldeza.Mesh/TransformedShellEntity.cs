using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Mesh;

/// <summary>
/// A coloured mesh placed in the model by a transformation.
/// </summary>
public sealed record TransformedShellEntity(ShellEntity Entity, TransformationMatrix Transformation);
