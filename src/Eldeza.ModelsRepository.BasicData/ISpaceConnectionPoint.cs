using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
/// Facade of a connection point placed in space.
/// </summary>
[PredefinedFamily("1d5fbf35-58c3-4483-a373-874084088a18", "ConnectionPoint")]
public interface ISpaceConnectionPoint : IConnectionPoint, IDrawable, ISingleFamilyFacade;
