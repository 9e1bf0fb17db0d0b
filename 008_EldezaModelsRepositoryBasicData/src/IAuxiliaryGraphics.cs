using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData;

public interface IAuxiliaryGraphics : IDrawable
{
    /// <summary>
    /// Null when the graphics have no transformation of their own.
    /// </summary>
    TransformationMatrix? Transformation { get; }
}
