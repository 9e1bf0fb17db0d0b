/*
 * Wraps the description of one imported object as a leaf node of a hierarchy tree. It passes the
 * name and the child comparer to the base node and keeps the typed description for whoever reads
 * the selection.
 */
using System.Collections.Generic;
using Eldeza.Editor.Basic.Events.ProjectImport;
using Eldeza.ProductCategorization.Ui;
using Prisarix.Common.Guard;

namespace Eldeza.ImportToProject.Visualization
{
    /// <summary>
    /// Параметры объекта.
    /// </summary>
	public sealed class ImportedObjectViewModel<T> : HierarchyNodeViewModel
		where T : ImportedObjectDescription
	{
        /// <summary>
        /// Параметры объекта.
        /// </summary>
		public ImportedObjectViewModel(string name, T description, IComparer<HierarchyNodeViewModel> itemsComparer)
		    : base(name, itemsComparer, null)
		{
		    Guard.ThrowIf.Argument.IsNull(itemsComparer, nameof(itemsComparer));
		    Guard.ThrowIf.Argument.IsNull(description, nameof(description));
		    Guard.ThrowIf.Argument.IsNull(name, nameof(name));
		    
			// Description is set once here and has no setter, so it stays the same for the whole
			// life of the node.
			Description = description;
		}

        /// <summary>
        /// IsLeaf
        /// </summary>
        public override bool IsLeaf => true;
        
        /// <summary>
        /// Описание.
        /// </summary>
        public T Description { get; }
	}
}
