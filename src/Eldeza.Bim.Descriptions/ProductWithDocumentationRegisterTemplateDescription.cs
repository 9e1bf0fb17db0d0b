using System;
using System.Collections.Generic;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Linq;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Collections.Enumerators;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.Tables;

namespace Eldeza.Bim.Descriptions;

///<summary>
///Предоставляет описание для IDocumentationRegisterTemplate.
///</summary>
///<seealso cref="IProductDescription"/>
///<seealso cref="IProductWithDocumentationRegisterTemplateDescription"/>
///<seealso cref="MockTableTemplateProduct"/>
///<seealso cref="IDocumentationRegisterTemplate"/>
///<seealso cref="IProductName"/>
///<seealso cref="ITableTemplate"/>
[GeneratedDescriptionImplementation]
public sealed class ProductWithDocumentationRegisterTemplateDescription: ProductDescriptionBase, IProductWithDocumentationRegisterTemplateDescription, IEquatable<ProductWithDocumentationRegisterTemplateDescription>, INeedRebuildProvider
{

	///<summary>
	///Создаёт новый экземпляр описания изделия для шаблона реестра документации на основе указанных фасадов семейств.
	///</summary>
	///<exception cref="ArgumentNullException">
	///Один из переданных фасадов равен<see langword="null"/>.
	///</exception>
	///<exception cref="ArgumentException">
	///Идентификатор одного из переданных фасадов не соответствует переданному явному идентификатору описания.
	///</exception>
	///<remarks>
	///Созданный объект будет потокобезопасным для чтения.
	///</remarks>
	public ProductWithDocumentationRegisterTemplateDescription(RepositoryObjectId id, Presence<IDocumentationRegisterTemplate> DocumentationRegisterTemplatePresence, IProductName Name, IReadOnlyList<ITableTemplate> Roots) : base(id)
	{
		this.DocumentationRegisterTemplatePresence = DocumentationRegisterTemplatePresence;
		this.Name = Name;
		this.Roots = Roots;
	}

	///<summary>
	///Присутствующее семейство IDocumentationRegisterTemplate, шаблона реестра документации.
	///</summary>
	public Presence<IDocumentationRegisterTemplate> DocumentationRegisterTemplatePresence { get; }


	///<summary>
	///Обязательно присутствующее семейство IProductName, наименования изделия.
	///</summary>
	public IProductName Name { get; }


	///<summary>
	///Необязательно присутствующие семейства ITableTemplate, шаблона таблицы.
	///</summary>
	public IReadOnlyList<ITableTemplate> Roots { get; }


	//SAFETY: Статическая инициализация вызывается do beforefieldinit.
	static ProductWithDocumentationRegisterTemplateDescription()
	{
		// The factory reads members by these indexes: 0 is the template presence, 1 is the name
		// facade, 2 is the list of table template facades.
		GeneratedDescriptionsMap<ProductDescriptionInfo>.AddDescription(typeof(IProductWithDocumentationRegisterTemplateDescription), new (new DescriptionMember[]
		{
			new (typeof(IDocumentationRegisterTemplate), PresenceType.Presence),
			new (typeof(IProductName), PresenceType.Mandatory),
			new (typeof(ITableTemplate), PresenceType.Multiple),
		}, (id, members) =>
		{
			var idWithType = ((FamilyId Id, Type Type))members[0];
			// The Cast result is passed where an IReadOnlyList is expected, so it depends on a
			// Cast overload from an imported namespace that returns a list; the LINQ Cast returns
			// only an IEnumerable.
			return new ProductWithDocumentationRegisterTemplateDescription(id, new Presence<IDocumentationRegisterTemplate>(idWithType.Id, idWithType.Type), (IProductName)members[1], ((IReadOnlyList<IFamilyFacadeBase>)members[2]).Cast<ITableTemplate>());
		}));
	}


	///<summary>
	///Определяет, равен ли текущий объект другому объекту.
	///</summary>
	public bool Equals(ProductWithDocumentationRegisterTemplateDescription? other)
	{
		if (other == null)
			return false;
		if (ReferenceEquals(this, other))
			return true;
		if (GetType() != other.GetType())
			return false;
		// Roots are compared in order with SequenceEqual, so the same templates in a different
		// order count as unequal.
		return Id.Equals(other.Id)
			&& DocumentationRegisterTemplatePresence.Equals(other.DocumentationRegisterTemplatePresence)
			&& Name.Equals(other.Name)
			&& Roots.SequenceEqual(other.Roots);
	}

	///<summary>
	///Определяет, равен ли текущий объект другому объекту.
	///</summary>
	public override bool Equals(object? obj)
	{
		return Equals(obj as ProductWithDocumentationRegisterTemplateDescription);
	}


	/// <summary>
	/// Only the template id and the table templates are checked; a Mandatory name facade change
	/// alone never asks for a rebuild.
	/// </summary>
	public bool NeedRebuild(DescriptionMember member, ReadOnlySet<( FamilyId Id, Type Type )> typedFamilies)
	{
		if (member.Equals(new (typeof(IDocumentationRegisterTemplate), PresenceType.Presence)))
		{
			if (typedFamilies.Count != 1)
				return true;
			var (id, type) = typedFamilies.Single();
			Debug.Assert(type == typeof(IDocumentationRegisterTemplate));
			if (DocumentationRegisterTemplatePresence.Id != id)
				return true;
		}
		else if (member.Equals(new (typeof(IProductName), PresenceType.Mandatory)))
		{
		}
		else if (member.Equals(new (typeof(ITableTemplate), PresenceType.Multiple)))
		{
			// Any table templates, whether they are in the set now or were stored before, force a
			// rebuild, even when nothing has changed. Only the case with none on either side (0
			// and 0) keeps the description.
			if (typedFamilies.Count != 0 || Roots.Count != 0)
				return true;
		}
		return false;
	}


}
