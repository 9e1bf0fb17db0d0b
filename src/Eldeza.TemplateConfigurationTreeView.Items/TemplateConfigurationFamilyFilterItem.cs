/*
 * Tree items for a family filter under an instance filter. Each item holds a family, a condition
 * and location settings that a property page edits. Every setter raises a change notification and
 * rebuilds the item's formatted name, and rebuilding the name also asks the parent to rebuild its
 * own. Changing the condition also swaps the icon and reapplies the filter to the children. The
 * visibility properties decide which location fields the page shows for the current condition. A
 * change to the condition, location or level makes every family filter under the same parent run
 * the validator again.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.CommonValueObjects.Editors;
using Eldeza.FamiliesExplorer;
using Eldeza.Localization;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.PropertyPage.CustomDescription;
using Eldeza.TemplateConfigurationTreeView.Items.ErrorProviders;
using Eldeza.TemplateConfigurationTreeView.Items.Resources;
using Eldeza.Windows.Input;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Strings = Eldeza.ModelsRepository.BasicData.Resources.Strings;

namespace Eldeza.TemplateConfigurationTreeView.Items
{
    /// <summary>
    /// Generic layer that only adds typed access to the children.
    /// </summary>
    public abstract class TemplateConfigurationFamilyFilterItem<TChild> :
        TemplateConfigurationFamilyFilterItem
        where TChild : TemplateConfigurationPropertyFilterItem
    {
        protected TemplateConfigurationFamilyFilterItem(IFamilyFacadeData facadeData,
            FamilyId? id,
            TemplateConfigurationInstanceFilterItem parent,
            IConcurrentTemplateConfigurationTreeItemValidator validator)
            : base(facadeData, id, parent, validator)
        {
            Guard.ThrowIf.Argument.IsNull(facadeData, nameof(facadeData));
            Guard.ThrowIf.Argument.IsNull(validator, nameof(validator));
            Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));
        }

        /// <summary>
        /// Cast is lazy, so a child that is not a TChild throws InvalidCastException during
        /// enumeration, not when this property is read.
        /// </summary>
        public IEnumerable<TChild> TypedChildren => Items.Cast<TChild>();
    }

    public abstract class TemplateConfigurationFamilyFilterItem :
        TemplateConfigurationTreeViewItemBase<TemplateConfigurationPropertyFilterItem>
    {
        /// <summary>
        /// Turns the condition into the localized text shown in the item's name.
        /// </summary>
        private readonly ConcurrentLocalizedEnumConverter<FilterByFamilyCondition> _conditionConverter =
            new ConcurrentLocalizedEnumConverter<FilterByFamilyCondition>();

        private FilterByFamilyCondition _condition;
        private FamilyLocation _familyLocation;

        private AbsenceFamilyLocation _absenceFamilyLocation;
        private uint _familyLocationLevel;
        /// <summary>
        /// Used to refresh the parent's name and to reach sibling family filters for error checks.
        /// </summary>
        private readonly TemplateConfigurationInstanceFilterItem _parent;
        private readonly IConcurrentTemplateConfigurationTreeItemValidator _validator;

        protected TemplateConfigurationFamilyFilterItem(IFamilyFacadeData facadeData,
            FamilyId? id,
            TemplateConfigurationInstanceFilterItem parent,
            IConcurrentTemplateConfigurationTreeItemValidator validator)
            : base(facadeData.Name, parent)
        {
            Guard.ThrowIf.Argument.IsNull(facadeData, nameof(facadeData));
            Guard.ThrowIf.Argument.IsNull(validator, nameof(validator));
            Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));

            _parent = parent;
            _validator = validator;
            FacadeData = facadeData;
            Id = id;
            // Runs after FacadeData and _parent are set because UpdateName reads both. The
            // condition and location fields still hold their default values at this point.
            UpdateName();
            UpdateIcon();
        }

        public IFamilyFacadeData FacadeData { get; }

        public FamilyId? Id { get; }

        [NameFromResourceInPropertyPage(nameof(Strings.ImposedCondition), typeof(Strings))]
        [CategoryFromResourceInPropertyPage(nameof(Strings.FilterByFamily), typeof(Strings))]
        [ClarificationFromResourceInPropertyPage(nameof(Strings.ImposedConditionDescription), typeof(Strings))]
        public virtual FilterByFamilyCondition Condition
        {
            get => _condition;

            // Notifies first, then rebuilds the name and icon from the new value, and reapplies
            // the filter to the children last.
            set
            {
                _condition = value;

                OnPropertyChanged(nameof(Condition));
                UpdateName();
                UpdateIcon();
                ApplyCurrentFilterToChildren();
            }
        }

        [NameFromResourceInPropertyPage(nameof(Strings.FamilyLocation), typeof(Strings))]
        [CategoryFromResourceInPropertyPage(nameof(Strings.FilterByFamily), typeof(Strings))]
        [ClarificationFromItemPropertyInPropertyPage(nameof(FamilyLocationClarification))]
        [VisibilityFromItemPropertyInPropertyPage(nameof(FamilyLocationVisibility))]
        public virtual FamilyLocation FamilyLocation
        {
            get => _familyLocation;

            // Only the name changes here. The icon and the children depend on the condition alone.
            set
            {
                _familyLocation = value;

                OnPropertyChanged(nameof(FamilyLocation));
                UpdateName();
            }
        }

        public abstract string FamilyLocationClarification { get; }

        /// <summary>
        /// Either this or AbsenceFamilyLocationVisibility is true for Contains or NotContains. For
        /// any other condition value, both location fields are hidden.
        /// </summary>
        public bool FamilyLocationVisibility => Condition == FilterByFamilyCondition.Contains;

        [NameFromResourceInPropertyPage(nameof(Strings.FamilyLocation), typeof(Strings))]
        [CategoryFromResourceInPropertyPage(nameof(Strings.FilterByFamily), typeof(Strings))]
        [ClarificationFromItemPropertyInPropertyPage(nameof(AbsenceFamilyLocationClarification))]
        [VisibilityFromItemPropertyInPropertyPage(nameof(AbsenceFamilyLocationVisibility))]
        public virtual AbsenceFamilyLocation AbsenceFamilyLocation
        {
            get => _absenceFamilyLocation;

            set
            {
                _absenceFamilyLocation = value;

                OnPropertyChanged(nameof(AbsenceFamilyLocation));
                UpdateName();
            }
        }

        public abstract string AbsenceFamilyLocationClarification { get; }

        public bool AbsenceFamilyLocationVisibility => Condition == FilterByFamilyCondition.NotContains;

        [NameFromResourceInPropertyPage(nameof(Strings.FamilyLocationLevel), typeof(Strings))]
        [CategoryFromResourceInPropertyPage(nameof(Strings.FilterByFamily), typeof(Strings))]
        [ClarificationFromResourceInPropertyPage(nameof(Strings.FamilyLocationLevelDescription), typeof(Strings))]
        [VisibilityFromItemPropertyInPropertyPage(nameof(FamilyLocationLevelVisibility))]
        public uint FamilyLocationLevel
        {
            get => _familyLocationLevel;

            set
            {
                // Any uint value is accepted. The level only shows in the name while the condition
                // is Contains.
                _familyLocationLevel = value;

                OnPropertyChanged(nameof(FamilyLocationLevel));
                UpdateName();
            }
        }

        /// <summary>
        /// For example, Contains with FamilyLocation.AnyLevel shows the level, while Contains with
        /// any other location hides it.
        /// </summary>
        public bool FamilyLocationLevelVisibility =>
            Condition == FilterByFamilyCondition.Contains && FamilyLocation == FamilyLocation.AnyLevel;

        /// <summary>
        /// Builds the name as the family's display name, then five spaces and the localized
        /// condition in italics, then in italics the path text for the location field that matches
        /// the condition. A null path text becomes an empty string.
        /// </summary>
        private void UpdateName()
        {
            TextFormatter.FormattedTextBuilder builder = TextFormatter.CreateBuilder();

            builder.AppendText(FamilyDisplayNames.Get(FacadeData));
            builder.AppendItalic("     " + _conditionConverter.Convert(Condition));

            // Conditions other than Contains and NotContains add no location text.
            if (Condition == FilterByFamilyCondition.Contains)
            {
                builder.AppendItalic(
                    PropertySubstringFormatter.GetPathStringRepresentation(FamilyLocation, FamilyLocationLevel) ??
                    string.Empty);
            }
            else if (Condition == FilterByFamilyCondition.NotContains)
            {
                builder.AppendItalic(
                    PropertySubstringFormatter.GetPathStringRepresentation(AbsenceFamilyLocation) ??
                    string.Empty);
            }

            Name = builder.Build();
            _parent.UpdateName();
        }

        private void UpdateIcon()
        {
            // Contains gives the Circle image, and every other condition gives EmptyCircle.
            Icon = Condition == FilterByFamilyCondition.Contains ? Images.Circle : Images.EmptyCircle;
        }

        /// <summary>
        /// A change to AbsenceFamilyLocation or any other property triggers no check. A relevant
        /// change rechecks every family filter under the same parent, including this item.
        /// </summary>
        protected override void CheckChangedPropertyForErrors(string changedPropertyName)
        {
            Guard.ThrowIf.Argument.IsNull(changedPropertyName, nameof(changedPropertyName));

            if (!string.Equals(changedPropertyName, nameof(FamilyLocation)) &&
                !string.Equals(changedPropertyName, nameof(FamilyLocationLevel)) &&
                !string.Equals(changedPropertyName, nameof(Condition)))
            {
                return;
            }

            foreach (TemplateConfigurationFamilyFilterItem familyFilter in _parent.Items.ToReadOnly())
            {
                familyFilter.CheckForOwnErrors();
            }
        }

        public override void CheckForOwnErrors()
        {
            // OwnError holds the first provider's message, or null when no provider reports an
            // error. The validator's empty string is dropped in that case.
            OwnError = _validator.DoesFamilyFilterHaveErrors(this, out string error) ? error : null;
        }
    }
}
