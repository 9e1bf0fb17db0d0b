/*
 * Marker attribute with no data. Its presence on a class is what CadContextMenuHandlerRegistrator
 * scans for, and Inherited is false, so subclasses of a marked class don't carry it.
 */
using System;
using Eldeza.CadPlatform.Annotations.CodeConventions;
using Eldeza.Container;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.CadPlatform.MenuCommands.Attributes
{
	[DocumentClass("Атрибут для класса, отвечающего за отображения контекстного меню редактора.",
		"Класс с таким атрибутом будет обнаруживаться автоматически, " +
		"если он лежит в корневом каталоге и реализует интерфейс IEditorUIContextMenu.")]
	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public sealed class CadContextMenuHandlerAttribute : Attribute
	{
		public CadContextMenuHandlerAttribute()
		{
		}
	}
}
