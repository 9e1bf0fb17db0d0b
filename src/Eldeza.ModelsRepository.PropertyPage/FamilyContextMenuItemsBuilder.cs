/*
 * Builds the context menu items for one property of a family cache entry, one item per provider in
 * the order set by the sorter. Each item wraps an AsyncRelayCommand whose can-execute and execute
 * callbacks look the property up again in the entry's current data when invoked, instead of using
 * the description passed to Build, so the menu follows later cache updates. If the entry has no
 * data or the property is gone, the command cannot execute and executing does nothing.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Infrastructure.Model.Exceptions;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.PropertyPage.ContextMenuItemProviders;
using Eldeza.PropertyPage;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Sorter;
using Eldeza.Windows.Input;
using Eldeza.Windows.Input.ContextMenu;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Extensions;

#endregion

namespace Eldeza.ModelsRepository.PropertyPage
{
    [InstancePerRequest(typeof (IProjectLifetimeTag))]
    internal sealed class FamilyContextMenuItemsBuilder : IFamilyContextMenuItemsBuilder
    {
        private readonly IReadOnlyList<IContextMenuItemProvider> _menuItemProviders;
        private readonly IConcurrentExceptionLogger _exceptionLogger;

        public FamilyContextMenuItemsBuilder(
            IReadOnlyList<IContextMenuItemProvider> menuItemProviders,
            IConcurrentExceptionLogger exceptionLogger,
            IConcurrentSorter<IContextMenuItemProvider> sorter)
        {
            Guard.ThrowIf.Argument.IsNull(sorter);
            Guard.ThrowIf.Argument.IsNull(menuItemProviders);
            Guard.ThrowIf.Argument.IsNull(exceptionLogger);
            // Sorting happens once, at construction; every Build reuses this order.
            _menuItemProviders = sorter.Sort(menuItemProviders);
            _exceptionLogger = exceptionLogger;
        }

        public IReadOnlyList<IContextMenuItem> Build(
            IDataCacheEntry<IFamilyDescriptionData> entry,
            IPropertyDescriptionData property)
        {
            Guard.ThrowIf.Argument.IsNull(property);
            Guard.ThrowIf.Argument.IsNull(entry);
            // Capacity equals the provider count because each provider yields exactly one item.
            var result = new List<ContextMenuItem>(_menuItemProviders.Count);
            foreach (var menuItemProvider in _menuItemProviders)
            {
                result.Add(
                    new ContextMenuItem(
                        menuItemProvider.CommandName,
                        new AsyncRelayCommand(
                            _ => entry.TryGetData(out IFamilyDescriptionData? familyDescriptionData)
                                 && familyDescriptionData.TryGetPropertyDescription(
                                     property.PropertyId,
                                     out IPropertyDescriptionData? data)
                                 && menuItemProvider.CanExecute(data, familyDescriptionData.OwnerFamilyIds),
                            _ =>
                            {
                                if (entry.TryGetData(out IFamilyDescriptionData? familyDescriptionData)
                                    && familyDescriptionData.TryGetPropertyDescription(
                                        property.PropertyId,
                                        out IPropertyDescriptionData? data))
                                {
                                    // Catches only exceptions thrown synchronously before
                                    // ExecuteAsync returns, logs them and falls through to a
                                    // completed task; a fault inside the returned task is not
                                    // caught here and passes to the command.
                                    try
                                    {
                                        return menuItemProvider.ExecuteAsync(
                                            familyDescriptionData.OwnerFamilyIds,
                                            data);
                                    }
                                    catch (Exception ex)
                                    {
                                        _exceptionLogger.Post(ex);
                                    }
                                }

                                // Reached when the lookup fails or after a logged exception,
                                // giving the command a finished task either way.
                                return Task.CompletedTask;
                            })));
            }

            return result;
        }
    }
}
