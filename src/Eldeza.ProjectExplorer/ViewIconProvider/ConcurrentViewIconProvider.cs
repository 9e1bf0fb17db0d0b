/*
 * Finds the icon for a view by asking each injected IViewIconResolver in list order and returning
 * the icon from the first one whose TryResolve succeeds. One instance is kept per application
 * lifetime scope. If no resolver accepts the view and category, it throws instead of returning a
 * default icon.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.Product.Gui;
using Guard;
using System;
using System.Collections.Generic;
using System.Drawing;
using static Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyListStatic;

namespace Eldeza.ProjectExplorer.ViewIconProvider
{
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    internal sealed class ConcurrentViewIconProvider : IConcurrentViewIconProvider
    {
        private readonly IReadOnlyList<IViewIconResolver> _viewIconResolvers;

        public ConcurrentViewIconProvider(IReadOnlyList<IViewIconResolver> viewIconResolvers)
        {
            ThrowIf.Argument.IsNull(viewIconResolvers, nameof(viewIconResolvers));

            _viewIconResolvers = viewIconResolvers;
        }

        public Bitmap GetIcon(IViewData view, CategoryName categoryName)
        {
            ThrowIf.Argument.IsNull(view, nameof(view));
            ThrowIf.Argument.IsNull(categoryName, nameof(categoryName));

            // List order sets precedence. When more than one resolver would accept a view, the
            // earlier one wins and later ones are not asked.
            foreach (var resolver in _viewIconResolvers.ToReadOnly())
            {
                if (resolver.TryResolve(view, categoryName, out var icon))
                {
                    return icon;
                }
            }

            // Reached when the resolver list is empty or every resolver returned false for this
            // view and category.
            throw new InvalidOperationException("Unable to resolve view icon.");
        }
    }
}
