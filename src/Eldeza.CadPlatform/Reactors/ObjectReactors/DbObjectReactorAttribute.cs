/*
 * Attribute that names, as a Type, the lifetime tag a database object reactor belongs to. The
 * constructor rejects null and any type not assignable to ILifetimeTag, so LifetimeTag always
 * holds such a type.
 */
using System;
using Eldeza.Container;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.CadPlatform.Reactors.ObjectReactors
{
	[DocumentClass("Атрибут для класса-реактора на тип объекта базы данных",
		"Класс с такми атрибутом будет регистрироваться в контейнере и вызываться при " +
		"создании экземпляра объекта, для которого он был подписан.")]
	public sealed class DbObjectReactorAttribute : Attribute
	{
		public DbObjectReactorAttribute(Type lifetimeTag)
		{
			Guard.ThrowIf.Argument.IsNull(lifetimeTag, nameof(lifetimeTag));
			// The check runs when the attribute is instantiated through reflection, not at compile
			// time, so a wrong tag surfaces as InvalidOperationException at lookup.
			if (!typeof(ILifetimeTag).IsAssignableFrom(lifetimeTag))
			{
				throw new InvalidOperationException(
					$"Lifetime tag must be assignable from {typeof(ILifetimeTag)}");
			}

			LifetimeTag = lifetimeTag;
		}

		public Type LifetimeTag { get; }
	}
}
