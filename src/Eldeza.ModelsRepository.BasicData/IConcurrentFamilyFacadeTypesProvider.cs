using Prisarix.Collections.WriteProtected.Constant.List;
using JetBrains.Annotations;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
/// Provides all predefined and custom types of concurrent family facades
/// for a specific <see cref="IModelRepositoryClient"/>.
/// </summary>
public interface IConcurrentFamilyFacadeTypesProvider
{
	/// <summary>
	/// Facade types known in advance as predefined families.
	/// </summary>
	ConstantList<Type> PredefinedFacadeTypes { get; }
	/// <summary>
	/// Facade types added beyond the predefined ones.
	/// </summary>
	ConstantList<Type> CustomFacadeTypes { get; }
}
