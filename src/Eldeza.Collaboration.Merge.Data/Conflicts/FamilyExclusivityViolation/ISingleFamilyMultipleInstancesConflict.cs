using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.FamilyExclusivityViolation;

/// <summary>
/// Конфликт слияния, при котором обнаружилось, что из-за слияния одно семействоимеет сразу несколько экземпляров.
/// </summary>
public interface ISingleFamilyMultipleInstancesConflict : IFamilyExclusivityViolationConflict
{
	/// <summary>
	/// Идентификаторы семейств, для которых получилось, что каждое имеет более одного экземпляра.
	/// </summary>
	public ConstantList<RepositoryObjectId> FamilyIds { get; }
}
