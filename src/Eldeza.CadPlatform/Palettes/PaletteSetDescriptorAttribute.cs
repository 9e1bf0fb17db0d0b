/*
 * Attribute for palette set classes, carrying the name of the command that restores the set. The
 * constructor refuses a null name, so RestoreCommandName is never null, and Inherited is false, so
 * subclasses don't carry it.
 */
using System;
using Eldeza.CadPlatform.Annotations.CodeConventions;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.CadPlatform.Palettes
{
	[DocumentClass("Атрибут для класса-палитры.",
		"Класс с такми атрибутом будет регистрироваться в контейнере как палитра. " +
		"Так-же будет зарегистрирована команда показа палитры.")]
	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public sealed class PaletteSetDescriptorAttribute : Attribute
	{
		public PaletteSetDescriptorAttribute(string restoreCommandName)
		{
			Guard.ThrowIf.Argument.IsNull(restoreCommandName, nameof(restoreCommandName));
			RestoreCommandName = restoreCommandName;
		}

		public string RestoreCommandName { get; }
	}
}
