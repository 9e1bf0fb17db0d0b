/*
 * Attribute placed on enum fields to carry the text that stands for that value. The constructor
 * refuses a null name, so Name is never null once built.
 */
using System;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.CadPlatform.Information
{
	[DocumentClass("Атрибут для перечислителя.", "Содержит имя значения для метода расширения преобразования в строку ToCadString.")]
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class CadProcessNameAttribute : Attribute
	{
        public string Name { get; }

        public CadProcessNameAttribute(string name)
		{
			Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            Name = name;
        }
	}
}
