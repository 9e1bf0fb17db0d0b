/*
 * Attribute tying an object snap class to the entity type it serves. The type comes through the
 * constructor, is rejected if null, and is exposed read-only as CadDbEntityType; Inherited is
 * false, so derived classes need their own attribute.
 */
using System;
using Eldeza.CadPlatform.Annotations.CodeConventions;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.CadPlatform.Osnap.Attributes
{
	[DocumentClass("Атрибут для класса-привязки для обхекта базы данных",
		"Класс с такми атрибутом будет регистрироваться в контейнере и вызываться при " +
		"создании экземпляра объекта, определенного в атрибуте.")]
	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public sealed class CustomOsnapModeAttribute : Attribute
	{
		public CustomOsnapModeAttribute(Type cadDbEntityType)
		{
			Guard.ThrowIf.Argument.IsNull(cadDbEntityType, nameof(cadDbEntityType));
			CadDbEntityType = cadDbEntityType;
		}

		public Type CadDbEntityType { get; }
	}
}
