using Eldeza.Collaboration.Merge.Data.Objects;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.FamilyExclusivityViolation;

/// <summary>
/// Данные конфликта слияния, при котором обнаружилось,
/// что из-за слияния одно семейство имеет сразу несколько экземпляров.
/// </summary>
public interface ISingleFamilyMultipleInstancesConflictData : IFamilyExclusivityViolationConflictData
{
	/// <summary>
	/// Семейства, для которых получилось, что каждое имеет более одного экземпляра.
	/// </summary>
	public ConstantList<IFamilyData> Families { get; }
}
