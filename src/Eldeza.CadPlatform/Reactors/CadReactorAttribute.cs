/*
 * Marker attribute with no data for CAD platform reactor classes. Its AttributeUsage leaves
 * Inherited at the default of true, so subclasses of a marked class carry it too.
 */
using System;
using Eldeza.Container;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.CadPlatform.Reactors
{
	[DocumentClass("Атрибут для класса-реактора CAD-платформы",
		"Класс с такми атрибутом будет обнаруживаться автоматически, если он лежит в корневом каталоге.")]
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class CadReactorAttribute : Attribute
	{
		public CadReactorAttribute()
		{
		}
	}
}
