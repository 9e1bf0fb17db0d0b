/*
 * Represents one branch of a joint as a utility unit with a label, a non-negative tube offset, and
 * display text built from the label and its loaded data object. It always counts as one item in
 * specifications and offers no context menu commands. The label is exposed twice, editable and
 * read-only, under opposite auto-fill branch filters.
 */
using System.Collections.Generic;
using Prisarix.Studio.Reflection;
using Prisarix.CAE.Db;
using Prisarix.Studio.Tree;
using Prisarix.DbUtils.Attributes;
using Prisarix.DbUtils;
using System.ComponentModel;
using Prisarix.Data;
using Prisarix.Platform.Localization;
using Prisarix.Kit.Reflection;
using Prisarix.Reflection;
using Prisarix.PipingDB.Localization;
using Prisarix.CAE.Model.Localization;

namespace Prisarix.PipingDB.Fittings.Joints
{
    /// <summary>
    /// Ветка.
    /// </summary>
    [ItemSerializable]
    public sealed class DbPipeBranch : DbUtilityUnit
    {
        /// <summary>
        /// Returns a new empty list whatever isReadOnly is, so a branch shows no context menu
        /// commands.
        /// </summary>
        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            return new List<ContextMenuCommandItem>();
        }

        /// <summary>
        /// Fixed at 1 per branch, and the setter ignores assigned values.
        /// </summary>
        public override double SpecCount
        {
            get { return 1; }
            set { }
        }

        /// <summary>
        /// Назначение ветки.
        /// </summary>
        [Property(Text = PipingDBLocalizationDictionary.НазначениеВетки,
                Category = PlatformLocalizationDictionary.Разное), PropertyOrder(201), DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsNotAutoFillDbPipeBranch)),
         DatabaseSerializable]
        public string BranchLabel { get; set; } = LocalizationManagerExtension.GetLocalizedString<PipingDBLocalizationDictionary>(
            PipingDBLocalizationDictionary.Ветка);

        /// <summary>
        /// Назначение ветки.
        /// </summary>
        [Property(Text = PipingDBLocalizationDictionary.НазначениеВетки,
                Category = PlatformLocalizationDictionary.Разное, ReadOnly = true), PropertyOrder(201), DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsAutoFillDbPipeBranch)),
         DatabaseSerializable]
        public string BranchLabelPrp => BranchLabel;

        /// <summary>
        /// Starts at 0 and is kept non-negative by the GeomShift setter.
        /// </summary>
        private double _geomShift = 0.0;

        /// <summary>
        /// Отступ трубы от края магистрали.
        /// </summary>
        [Property(Text = PipingDBLocalizationDictionary.ОтступТрубыМм, Category = PlatformLocalizationDictionary.Разное), PropertyOrder(202), DatabaseSerializable]
        public double GeomShift
        {
            get { return _geomShift; }
            // Negative input is clamped to 0: -5 becomes 0, while 12.5 is kept as is.
            set { _geomShift = value >= 0 ? value : 0; }
        }

        public override string Text
        {
            get
            {
                // Called before _dataObj is tested below, so the text reflects whatever this call
                // loads.
                LoadDataObj();
                string text = $"{BranchLabel}: ";
                // If no data object is present, a localized "empty" string follows the label. For
                // example, with the default label the result is the label, ": ", and that string.
                text += _dataObj is null
                  ? LocalizationManagerExtension.GetLocalizedString<CaeModelLocalizationDictionary>(
                      CaeModelLocalizationDictionary.Пусто)
                  : _dataObj.Text;
                return text;
            }
        }
    }
}
