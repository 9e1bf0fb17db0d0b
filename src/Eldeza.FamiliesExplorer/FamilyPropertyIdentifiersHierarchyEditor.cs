/*
 * Lets the user edit a chain of family property identifiers in a modal window. Each public
 * overload first resolves its identifiers into PropertyInHierarchyData: the facade is found by id
 * among the facades the provider delegate returns, then the property by field id inside that
 * facade. If any lookup fails, the call returns false and no window is shown. Resolved data is
 * handed to a view model created in a child lifetime, the window is shown over the parent, and
 * only an accepted dialog produces the edited list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.FamiliesExplorer.FamilySelection;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.FamiliesExplorer
{
    [InstancePerRequest(typeof (IProjectLifetimeTag))]
    sealed class FamilyPropertyIdentifiersHierarchyEditor : IFamilyPropertyIdentifiersHierarchyEditor
    {
        private readonly ILifetime _lifetime;
        private readonly IModalWindowService _modalWindowService;
        /// <summary>
        /// This delegate is invoked once for every identifier being resolved. Its result is not
        /// kept between lookups.
        /// </summary>
        private readonly Func<IEnumerable<IFamilyFacadeData>> _familyFacadeDataProvider;
        private readonly IFactory<IEnumerable<PropertyInHierarchyData>, IAddLinkedObjectPropertyViewModel> _addLinkedObjectPropertyViewModelFactory;
        public FamilyPropertyIdentifiersHierarchyEditor(ILifetime lifetime, 
                                                        IModalWindowService modalWindowService, 
                                                        IFactory<IEnumerable<PropertyInHierarchyData>, IAddLinkedObjectPropertyViewModel> addLinkedObjectPropertyViewModelFactory, 
                                                        Func<IEnumerable<IFamilyFacadeData>> familyFacadeDataProvider)
        {
            ThrowIf.Argument.IsNull(familyFacadeDataProvider, nameof (familyFacadeDataProvider));
            ThrowIf.Argument.IsNull(addLinkedObjectPropertyViewModelFactory, nameof (addLinkedObjectPropertyViewModelFactory));
            ThrowIf.Argument.IsNull(modalWindowService, nameof (modalWindowService));
            ThrowIf.Argument.IsNull(lifetime, nameof (lifetime));
            _lifetime = lifetime;
            _modalWindowService = modalWindowService;
            _addLinkedObjectPropertyViewModelFactory = addLinkedObjectPropertyViewModelFactory;
            _familyFacadeDataProvider = familyFacadeDataProvider;
        }

        public bool TryAskUserToEditHierarchy(ConstantList<FamilyFieldIdInHierarchy> initialHierarchy, 
                                              out ConstantList<PropertyInHierarchyData> result,
                                              Window parent)
        {
            // The IsValid check rejects a default, uninitialised ConstantList struct before any
            // lookup runs.
            ThrowIf.Argument.IsStructNotInitialized(initialHierarchy.IsValid, nameof (initialHierarchy));
            // Resolution is all-or-nothing: a single unresolved identifier makes the whole call
            // return false with a default result.
            if (TrySelectPropertyInHierarchyData(initialHierarchy, out var data))
            {
                return TryAskUserToEditHierarchy(data, out result, parent);
            }

            result = default;
            return false;
        }

        /// <summary>
        /// This is the single-identifier form. On success the dialog receives a one-element list.
        /// </summary>
        public bool TryAskUserToEditHierarchy(FamilyFieldIdInHierarchy initialHierarchy,
                                              out ConstantList<PropertyInHierarchyData> result,
                                              Window parent)
        {
            ThrowIf.Argument.IsNull(initialHierarchy, nameof (initialHierarchy));

            if (TrySelectPropertyInHierarchyData(initialHierarchy, out var data))
            {
                return TryAskUserToEditHierarchy(data, out result, parent);
            }

            result = default;
            return false;
        }

        private bool TryAskUserToEditHierarchy(IReadOnlyList<PropertyInHierarchyData> data,
                                               out ConstantList<PropertyInHierarchyData> result, 
                                               Window parent)
        {
            // The child lifetime is disposed on every path out of this block, after the dialog has
            // closed and the result has been read.
            using (var lifetime = _lifetime.CreateLifetime())
            {
                var addLinkedObjectPropertyViewModel = 
                    _addLinkedObjectPropertyViewModelFactory.Create(lifetime, data);

                var window = new AddLinkedObjectPropertyWindow(addLinkedObjectPropertyViewModel);
                // Only a dialog result equal to true counts as acceptance. Any other result leaves
                // result at its default and returns false.
                if (_modalWindowService.ShowDialogOnOwner(window, parent) == true)
                {
                    // The edited list is read from the view model before the child lifetime is
                    // disposed.
                    result = addLinkedObjectPropertyViewModel.PropertyDatas.ToConstantList();
                    return true;
                }

                result = default;
                return false;
            }
        }

        private bool TrySelectPropertyInHierarchyData(
            ConstantList<FamilyFieldIdInHierarchy> identifiersHierarchy,
            [MaybeNullWhen(false)]out IReadOnlyList<PropertyInHierarchyData> data)
        {
            // The capacity equals the input count because each identifier adds exactly one entry
            // on success. Example: with three identifiers where the second's facade is missing,
            // the loop stops after adding one item, and that partial list is discarded.
            List<PropertyInHierarchyData> result = new List<PropertyInHierarchyData>(identifiersHierarchy.Count);
            foreach (var identifierInHierarchyRelationship in identifiersHierarchy)
            {
                if (!TryGetPropertyInHierarchyData(identifierInHierarchyRelationship, out var single))
                {
                    data = null;
                    return false;
                }

                result.Add(single);
            }

            data = result;
            return true;
        }

        private bool TrySelectPropertyInHierarchyData(FamilyFieldIdInHierarchy singleIdInHierarchy,
                                                      [MaybeNullWhen(false)] out IReadOnlyList<PropertyInHierarchyData> data)
        {
            if (!TryGetPropertyInHierarchyData(singleIdInHierarchy, out var value))
            {
                data = null;
                return false;
            }

            data = new[] {value};
            return true;
        }

        private bool TryGetPropertyInHierarchyData(
            FamilyFieldIdInHierarchy idInHierarchy,
            [MaybeNullWhen(false)] out PropertyInHierarchyData propertyInHierarchyData)
        {
            // Only the first facade with a matching FacadeId is used, so any later facade with the
            // same id is ignored.
            var facade = 
                _familyFacadeDataProvider().FirstOrDefault(data => data.FacadeId == idInHierarchy.FacadeId);
            if (facade is null)
            {
                propertyInHierarchyData = null;
                return false;
            }
                
            var property =
                facade.Properties.FirstOrDefault(p => p.Id == idInHierarchy.FieldId);
            if (property is null)
            {
                propertyInHierarchyData = null;
                return false;
            }

            // The identifier's FamilyLocation is passed whole; the constructor then splits it into
            // a location and a level.
            propertyInHierarchyData = new PropertyInHierarchyData(facade, property, idInHierarchy.FamilyLocation);
            return true;
        }

    }
}
