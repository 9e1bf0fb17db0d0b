using System;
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
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;

namespace Eldeza.Bim.Descriptions;

///<summary>
///Предоставляет описание для IDwgViewTemplate.
///</summary>
///<seealso cref="IProductDescription"/>
///<seealso cref="IProductWithDwgViewTemplateDescription"/>
///<seealso cref="MockDwgViewTemplateProduct"/>
///<seealso cref="IDwgViewTemplate"/>
///<seealso cref="IProductName"/>
[GeneratedDescriptionImplementation]
public sealed class ProductWithDwgViewTemplateDescription: ProductDescriptionBase, IProductWithDwgViewTemplateDescription, IEquatable<ProductWithDwgViewTemplateDescription>, INeedRebuildProvider
{

	///<summary>
	///Создаёт новый экземпляр описания изделия для шаблона чертежа на основе указанных фасадов семейств.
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
	public ProductWithDwgViewTemplateDescription(RepositoryObjectId id, Presence<IDwgViewTemplate> DwgViewTemplate, IProductName Name) : base(id)
	{
		this.DwgViewTemplate = DwgViewTemplate;
		this.Name = Name;
	}

	///<summary>
	///Присутствующее семейство IDwgViewTemplate, шаблона чертежа.
	///</summary>
	public Presence<IDwgViewTemplate> DwgViewTemplate { get; }


	///<summary>
	///Обязательно присутствующее семейство IProductName, наименования изделия.
	///</summary>
	public IProductName Name { get; }


	//SAFETY: Статическая инициализация вызывается do beforefieldinit.
	static ProductWithDwgViewTemplateDescription()
	{
		// The factory reads members[0] as the (Id, Type) pair for the template and members[1] as
		// the name facade, in this registered order.
		GeneratedDescriptionsMap<ProductDescriptionInfo>.AddDescription(typeof(IProductWithDwgViewTemplateDescription), new (new DescriptionMember[]
		{
			new (typeof(IDwgViewTemplate), PresenceType.Presence),
			new (typeof(IProductName), PresenceType.Mandatory),
		}, (id, members) =>
		{
			var idWithType = ((FamilyId Id, Type Type))members[0];
			return new ProductWithDwgViewTemplateDescription(id, new Presence<IDwgViewTemplate>(idWithType.Id, idWithType.Type), (IProductName)members[1]);
		}));
	}


	///<summary>
	///Определяет, равен ли текущий объект другому объекту.
	///</summary>
	public bool Equals(ProductWithDwgViewTemplateDescription? other)
	{
		if (other == null)
			return false;
		if (ReferenceEquals(this, other))
			return true;
		if (GetType() != other.GetType())
			return false;
		// The name is compared with its own Equals; two different facade instances that do not
		// override Equals make the descriptions unequal.
		return Id.Equals(other.Id)
			&& DwgViewTemplate.Equals(other.DwgViewTemplate)
			&& Name.Equals(other.Name);
	}

	///<summary>
	///Определяет, равен ли текущий объект другому объекту.
	///</summary>
	public override bool Equals(object? obj)
	{
		return Equals(obj as ProductWithDwgViewTemplateDescription);
	}


	public bool NeedRebuild(DescriptionMember member, ReadOnlySet<( FamilyId Id, Type Type )> typedFamilies)
	{
		// A rebuild is needed when the template set is no longer exactly one entry or its id
		// differs from the stored one. A missing template (count 0) also forces a rebuild.
		if (member.Equals(new (typeof(IDwgViewTemplate), PresenceType.Presence)))
		{
			if (typedFamilies.Count != 1)
				return true;
			var (id, type) = typedFamilies.Single();
			Debug.Assert(type == typeof(IDwgViewTemplate));
			if (DwgViewTemplate.Id != id)
				return true;
		}
		else if (member.Equals(new (typeof(IProductName), PresenceType.Mandatory)))
		{
		}
		return false;
	}


}
