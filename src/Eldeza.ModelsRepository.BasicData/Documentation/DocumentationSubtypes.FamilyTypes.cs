using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.ModelsRepository.BasicData.Documentation;

public static partial class DocumentationSubtypes
{
	/// <summary>
	/// The family interface type that represents the subtype.
	/// </summary>
	public static Type ToFamilyType(DocumentationSubtype subtype) => FamilyTypesBySubtype[subtype];

	/// <summary>
	/// The subtype a sheet's family interface type represents.
	/// </summary>
	public static DocumentationSubtype FromFamilyType(Type familyType)
	{
		Guard.ThrowIf.Argument.IsNull(familyType, nameof(familyType));
		return SubtypesByFamilyType[familyType];
	}

	private static ConstantDictionary<Type, DocumentationSubtype> CreateSubtypesByFamilyType()
	{
		var builder = ConstantDictionary.CreateBuilder<Type, DocumentationSubtype>();
		foreach (var (subtype, familyType) in FamilyTypesBySubtype)
			builder.Add(familyType, subtype);
		return builder.MoveToConstant();
	}
}
