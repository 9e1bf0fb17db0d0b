/*
 * Links each documentation subtype to its facade interface type, keeps a reverse lookup from that
 * type back to the subtype, and gives each subtype a fixed sort rank.
 */
using JetBrains.Annotations;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using DocumentationSubtypeAndType = System.ValueTuple<Eldeza.ModelsRepository.BasicData.Documentation.
	DocumentationSubtype, System.Type>;

namespace Eldeza.ModelsRepository.BasicData.Documentation;

[PublicAPI]
public static partial class DocumentationSubtypes
{
	/// <summary>
	/// Holds one entry per subtype. A new subtype also needs a case in GetSortOrder, or that method
	/// throws for it.
	/// </summary>
	private static readonly ConstantDictionary<DocumentationSubtype, Type> FamilyTypesBySubtype =
		ConstantDictionary.Create<DocumentationSubtype, Type>(
			new DocumentationSubtypeAndType(DocumentationSubtype.Generic, typeof(IGenericDocumentationSheet)),
			new DocumentationSubtypeAndType(DocumentationSubtype.MainSetSheet, typeof(IMainSetSheet)),
			new DocumentationSubtypeAndType(DocumentationSubtype.MainSetDocument, typeof(IMainSetDocument)),
			new DocumentationSubtypeAndType(DocumentationSubtype.AttachedDocument, typeof(IAttachedDocument)),
			new DocumentationSubtypeAndType(DocumentationSubtype.ReferenceDocument, typeof(IReferenceDocument)));

	/// <summary>
	/// This reverse lookup is declared after FamilyTypesBySubtype, so within this declaration that
	/// field is initialized first.
	/// </summary>
	private static readonly ConstantDictionary<Type, DocumentationSubtype> SubtypesByFamilyType =
		CreateSubtypesByFamilyType();

	/// <summary>
	/// Ranks run from 0 to 4 in declaration order, with Generic first. Any other value, such as an
	/// undefined integer cast to the enum, throws ArgumentOutOfRangeException.
	/// </summary>
	public static int GetSortOrder(DocumentationSubtype subtype) =>
		subtype switch
		{
			DocumentationSubtype.Generic           => 0,
			DocumentationSubtype.MainSetSheet      => 1,
			DocumentationSubtype.MainSetDocument   => 2,
			DocumentationSubtype.AttachedDocument  => 3,
			DocumentationSubtype.ReferenceDocument => 4,
			_                                      => throw new ArgumentOutOfRangeException(nameof(subtype), subtype, null)
		};
}
