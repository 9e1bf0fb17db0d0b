/*
 * Describes a video matrix by aspect ratio, size label, width and height. The display name is
 * built from Ratio and MatrixSize and cannot be set, and the category follows the ratio.
 */
using Prisarix.Data;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;

namespace Prisarix.OPS.Db.DbTables.VideoSurveillance
{
    [DataType(Text = ObjectLibOpsLocalizationDictionary.String522, Name = "DbOpsVideoMatrixParameters", 
        Category = ObjectLibOpsLocalizationDictionary.String119,
        ExceptApplication = new[] { ApplicationTypeEnum.ReportDesignerApp, ApplicationTypeEnum.VisualerApp })]
    public sealed class DbOpsVideoMatrixParameters : DbObject
    {
        private string _ratio;
        private double _matrixWidth;
        private double _matrixHeight;

        [Reflection.PropertyOrder(100)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.String28, 
            Name = "Name", Category = PlatformLocalizationDictionary.String18,
            Description = ObjectLibOpsLocalizationDictionary.String556, Main = true, ReadOnly = true)]
        public override string DbName
        {
            // Ratio "16:9" and MatrixSize "1/3" give "16:9, 1/3". A null part concatenates as
            // empty, for example ", 1/3". Assigned names are discarded by the empty setter.
            get => Ratio + ", " + MatrixSize;
            set { }
        }

        // A null ratio becomes an empty category.
        public override string Category => Ratio ?? "";

        [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.String534, Name = "MatrixSize", Category = PlatformLocalizationDictionary.String7)]
        [PropertyOrder(192)]
        public string MatrixSize { get; set; }

        [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.String535, Name = "Ratio", Category = PlatformLocalizationDictionary.String7)]
        [PropertyOrder(193)]
        public string Ratio
        {
            get => _ratio;
            // Goes through SetCategoryChangedValue because Category mirrors Ratio and DbName
            // embeds it.
            set => SetCategoryChangedValue(ref _ratio, value);
        }

        [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.String536, Name = "MatrixWidth", Category = PlatformLocalizationDictionary.String7)]
        [PropertyOrder(110)]
        public double MatrixWidth
        {
            get => _matrixWidth;
            set
            {
                // A negative width is ignored and the previous value kept; zero is accepted.
                if (value < 0)
                    return;
                _matrixWidth = value;
            }
        }

        [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.String537, Name = "MatrixHeight", Category = PlatformLocalizationDictionary.String7)]
        [PropertyOrder(120)]
        public double MatrixHeight
        {
            get => _matrixHeight;
            set
            {
                // Same rule as MatrixWidth: a negative height is ignored, zero is accepted.
                if (value < 0)
                    return;
                _matrixHeight = value;
            }
        }
    }
}
