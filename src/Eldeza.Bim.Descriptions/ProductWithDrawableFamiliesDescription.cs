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

namespace Eldeza.Bim.Descriptions;

///<summary>
///Предоставляет описание для IDrawable.
///</summary>
///<seealso cref="IProductDescription"/>
///<seealso cref="IProductWithDrawableFamiliesDescription"/>
///<seealso cref="MockDrawableProduct"/>
///<seealso cref="IDrawable"/>
///<seealso cref="IDocumentationSet"/>
[GeneratedDescriptionImplementation]
public sealed class ProductWithDrawableFamiliesDescription: ProductDescriptionBase, IProductWithDrawableFamiliesDescription, IEquatable<ProductWithDrawableFamiliesDescription>, INeedRebuildProvider
{

	///<summary>
	///Создаёт новый экземпляр описания изделия для чертёжного объекта на основе указанных фасадов семейств.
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
	public ProductWithDrawableFamiliesDescription(RepositoryObjectId id, IReadOnlyList<Presence<IDrawable>> DrawableFamilies, Presence<IDocumentationSet>? DocumentationSetPresence) : base(id)
	{
		this.DrawableFamilies = DrawableFamilies;
		this.DocumentationSetPresence = DocumentationSetPresence;
	}

	///<summary>
	///Необязательно присутствующие семейства IDrawable, чертежа.
	///</summary>
	public IReadOnlyList<Presence<IDrawable>> DrawableFamilies { get; }


	///<summary>
	///Присутствующее, если указано, семейство IDocumentationSet, комплекта документации.
	///</summary>
	public Presence<IDocumentationSet>? DocumentationSetPresence { get; }


	//SAFETY: Статическая инициализация вызывается do beforefieldinit.
	static ProductWithDrawableFamiliesDescription()
	{
		// Both members are MultiplePresence, so each arrives as a list of (Id, Type) pairs;
		// members[0] holds the drawables and members[1] the documentation set.
		GeneratedDescriptionsMap<ProductDescriptionInfo>.AddDescription(typeof(IProductWithDrawableFamiliesDescription), new (new DescriptionMember[]
		{
			new (typeof(IDrawable), PresenceType.MultiplePresence),
			new (typeof(IDocumentationSet), PresenceType.MultiplePresence),
		}, (id, members) =>
		{
			// ToList makes a snapshot of the drawables, so later changes to the source list do not
			// reach this description.
			return new ProductWithDrawableFamiliesDescription(id, ((IReadOnlyList<(FamilyId Id, Type Type)>)members[0])
				.Select(idWithType =>
				{
					return new Presence<IDrawable>(idWithType.Id, idWithType.Type);
				})
				.ToList(), ((IReadOnlyList<(FamilyId Id, Type Type)>)members[1])
				.Select(idWithType =>
				{
					return new Presence<IDocumentationSet>(idWithType.Id, idWithType.Type);
				})
				.FirstOrDefault());
		}));
	}


	///<summary>
	///Определяет, равен ли текущий объект другому объекту.
	///</summary>
	public bool Equals(ProductWithDrawableFamiliesDescription? other)
	{
		if (other == null)
			return false;
		if (ReferenceEquals(this, other))
			return true;
		if (GetType() != other.GetType())
			return false;
		return Id.Equals(other.Id)
			&& DrawableFamilies.SequenceEqual(other.DrawableFamilies)
			&& Equals(DocumentationSetPresence, other.DocumentationSetPresence);
	}

	///<summary>
	///Определяет, равен ли текущий объект другому объекту.
	///</summary>
	public override bool Equals(object? obj)
	{
		return Equals(obj as ProductWithDrawableFamiliesDescription);
	}


	public bool NeedRebuild(DescriptionMember member, ReadOnlySet<( FamilyId Id, Type Type )> typedFamilies)
	{
		if (member.Equals(new (typeof(IDrawable), PresenceType.MultiplePresence)))
		{
			// A count mismatch is checked first so that the indexing below cannot run past the
			// stored list.
			if (DrawableFamilies.Count != typedFamilies.Count)
				return true;
			int i = 0;
			// The comparison depends on the set's enumeration order matching the stored order. The
			// same ids in a different order give a rebuild.
			foreach (var (Id, Type) in typedFamilies)
			{
				Debug.Assert(Type == typeof(IDrawable));
				if(DrawableFamilies[i].Id != Id)
					return true;
				i++;
			}
		}
		else if (member.Equals(new (typeof(IDocumentationSet), PresenceType.MultiplePresence)))
		{
			// With no stored set, a rebuild is needed only when a set has appeared. With a stored
			// set, a rebuild is needed unless exactly one set with the same id remains.
			if (DocumentationSetPresence is null)
       		{
				if(typedFamilies.Count != 0)
					return true;
			}
			else
			{
				return typedFamilies.Count != 1 
					|| DocumentationSetPresence.Id != typedFamilies.Single().Id;
			}
		}
		return false;
	}


}
