/*
 * Turns changes in the monitored selection data into a fresh object description and publishes it
 * on the UI dispatcher. A caller hands a set of selection tuples to
 * CreateNewObjectDescriptionAsync, which only forwards them to the selected-objects client. The
 * description is built later, when that client raises SelectedObjectsDataChanged and the handler
 * stored at construction runs BuildObjectDescription. That method reads the client's current data
 * and tuples under a lock, builds the description, then raises ObjectDescriptionChanged through
 * the dispatcher. Disposal detaches the handler from the client.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Eldeza.Core;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ProductSelectionSet;
using Eldeza.PropertyPage.Gui;
using Eldeza.PropertyPage.Interfaces;
using Prisarix.Scaffolding;

#endregion

namespace Eldeza.ModelsRepository.PropertyPage
{
    [InstancePerRequest(typeof (IProjectLifetimeTag))]
    internal sealed class ConcurrentPropertyPageObjectDescriptionHolder :
        BaseDisposable,
        IConcurrentPropertyPageObjectDescriptionHolder
    {
        private readonly IFamilyDescriptionBuilder _familyDescriptionBuilder;
        private readonly IConcurrentSelectedObjectsClient _selectedObjectsClient;
        private readonly IConcurrentUIDispatcherManager _uiDispatcherManager;
        /// <summary>
        /// Kept in a field so FreeManagedResources can remove the very delegate that was added; a
        /// lambda written again at the removal site would be a different delegate and would not
        /// detach.
        /// </summary>
        private readonly Func<object, SelectedObjectsDescriptionData, Task> _onSelectedObjectsDataChanged;
        private readonly object _syncRoot = new();

        public ConcurrentPropertyPageObjectDescriptionHolder(
            IFamilyDescriptionBuilder familyDescriptionBuilder,
            IConcurrentSelectedObjectsClient selectedObjectsClient,
            IConcurrentUIDispatcherManager uiDispatcherManager)
        {
            Guard.ThrowIf.Argument.IsNull(uiDispatcherManager);
            Guard.ThrowIf.Argument.IsNull(selectedObjectsClient);
            Guard.ThrowIf.Argument.IsNull(familyDescriptionBuilder);

            _familyDescriptionBuilder = familyDescriptionBuilder;
            _selectedObjectsClient = selectedObjectsClient;
            _uiDispatcherManager = uiDispatcherManager;
            // Sender and event data are ignored; the build reads the client's current state, so it
            // reflects whatever the client holds at the moment it runs.
            _onSelectedObjectsDataChanged = (_, _) => BuildObjectDescription();
            _selectedObjectsClient.SelectedObjectsDataChanged.Add(_onSelectedObjectsDataChanged);
        }

        public event EventHandler<ObjectDescriptionChangedEventArgs>? ObjectDescriptionChanged;

        public Task CreateNewObjectDescriptionAsync(IReadOnlySet<SelectionSetTuple> selectionSetTuples)
        {
            Guard.ThrowIf.Argument.IsNull(selectionSetTuples);
            return _selectedObjectsClient.SetObjectsToMonitorAsync(selectionSetTuples);
        }

        private async Task BuildObjectDescription()
        {
            ObjectDescription? currentObjectDescription;
            // Serialises concurrent builds so two notifications never drive the builder at once;
            // the event is raised after the lock is released, so a slow UI handler does not hold
            // it.
            lock (_syncRoot)
            {
                currentObjectDescription = _familyDescriptionBuilder.Build(
                    _selectedObjectsClient.CurrentData,
                    _selectedObjectsClient.CurrentSelectionSetTuples);
            }

            // The built description may be null, and subscribers receive it as such inside the
            // event args.
            await _uiDispatcherManager.InvokeAsync(
                () => ObjectDescriptionChanged?.Invoke(
                    this,
                    new ObjectDescriptionChangedEventArgs(currentObjectDescription))).ConfigureAwait(false);
        }

        /// <summary>
        /// Detaches the handler added in the constructor, so the client stops calling into this
        /// holder after disposal.
        /// </summary>
        protected override void FreeManagedResources() =>
            _selectedObjectsClient.SelectedObjectsDataChanged.Remove(_onSelectedObjectsDataChanged);
    }
}
