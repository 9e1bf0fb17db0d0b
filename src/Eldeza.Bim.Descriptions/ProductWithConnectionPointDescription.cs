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

namespace Eldeza.Bim.Descriptions;

///<summary>
///Предоставляет описание для ISpaceConnectionPoint.
///</summary>
///<seealso cref="IProductDescription"/>
///<seealso cref="IProductWithConnectionPointDescription"/>
///<seealso cref="MockConnectionPoint"/>
///<seealso cref="INonModelProduct"/>
[GeneratedDescriptionImplementation]
public sealed class ProductWithConnectionPointDescription: ProductDescriptionBase, IProductWithConnectionPointDescription, IEquatable<ProductWithConnectionPointDescription>, INeedRebuildProvider
{

	///<summary>
	///Создаёт новый экземпляр описания изделия для точки подключения на основе указанных фасадов семейств.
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
	public ProductWithConnectionPointDescription(RepositoryObjectId id, Presence<ISpaceConnectionPoint> ConnectionPointPresence) : base(id)
	{
		this.ConnectionPointPresence = ConnectionPointPresence;
	}

	///<summary>
	///Присутствующее семейство ISpaceConnectionPoint, точки подключения.
	///</summary>
	public Presence<ISpaceConnectionPoint> ConnectionPointPresence { get; }


	///<summary>
	///Отсутствующее семейство INonModelProduct, непроектируемого оборудования.
	///</summary>
	public Absence<INonModelProduct> NonModelProductAbsence => Absence<INonModelProduct>.Instance;


	//SAFETY: Статическая инициализация вызывается do beforefieldinit.
	static ProductWithConnectionPointDescription()
	{
		// The member order registered here is the order the factory below reads by index:
		// members[0] is the connection point presence, and the absent INonModelProduct member
		// takes a slot but is never read.
		GeneratedDescriptionsMap<ProductDescriptionInfo>.AddDescription(typeof(IProductWithConnectionPointDescription), new (new DescriptionMember[]
		{
			new (typeof(ISpaceConnectionPoint), PresenceType.Presence),
			new (typeof(INonModelProduct), PresenceType.Absence),
		}, (id, members) =>
		{
			// A Presence member arrives as an (Id, Type) pair, not a facade, so it is unboxed from
			// object before being wrapped.
			var idWithType = ((FamilyId Id, Type Type))members[0];
			return new ProductWithConnectionPointDescription(id, new Presence<ISpaceConnectionPoint>(idWithType.Id, idWithType.Type));
		}));
	}


	///<summary>
	///Определяет, равен ли текущий объект другому объекту.
	///</summary>
	public bool Equals(ProductWithConnectionPointDescription? other)
	{
		// Equality covers the id and the presence only; the absence property is a shared instance
		// and never differs.
		if (other == null)
			return false;
		if (ReferenceEquals(this, other))
			return true;
		if (GetType() != other.GetType())
			return false;
		return Id.Equals(other.Id)
			&& ConnectionPointPresence.Equals(other.ConnectionPointPresence);
	}

	///<summary>
	///Определяет, равен ли текущий объект другому объекту.
	///</summary>
	public override bool Equals(object? obj)
	{
		return Equals(obj as ProductWithConnectionPointDescription);
	}


	/// <summary>
	/// Returns true when the stored members no longer match the current families for the given
	/// member; unknown members return false.
	/// </summary>
	public bool NeedRebuild(DescriptionMember member, ReadOnlySet<( FamilyId Id, Type Type )> typedFamilies)
	{
		// A Presence member needs a rebuild when the family set is no longer exactly one entry or
		// when that entry's id has changed; for example, two families present gives a count of 2
		// and forces a rebuild.
		if (member.Equals(new (typeof(ISpaceConnectionPoint), PresenceType.Presence)))
		{
			if (typedFamilies.Count != 1)
				return true;
			var (id, type) = typedFamilies.Single();
			// Families are expected to be filtered by type before they reach this method, so the
			// type here should always match.
			Debug.Assert(type == typeof(ISpaceConnectionPoint));
			if (ConnectionPointPresence.Id != id)
				return true;
		}
		else if (member.Equals(new (typeof(INonModelProduct), PresenceType.Absence)))
		{
		}
		return false;
	}


}
