/*
 * Collects mask text from substrings and turns it into an IfcMappingPropertyImportMask paired with
 * the dependency list given at construction. Substrings append their text in order. Build creates
 * a mask from everything appended so far without clearing the buffer, so repeated calls give the
 * same text.
 */
using System.Text;
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.IfcMapping.Visualization.Implementation.ImportMaskEditing
{
    /// <summary>
    /// Реализует <see cref="IExpressionBuilder"/> для построения <see cref="IfcMappingPropertyImportMask"/>.
    /// </summary>
    internal sealed class IfcImportMaskReferenceBuilder : IExpressionBuilder
    {
        private readonly StringBuilder _expression = new StringBuilder();
        private readonly ConstantList<IfcMappingImportMaskDependency> _dependencies;

        public IfcImportMaskReferenceBuilder(
                   ConstantList<IfcMappingImportMaskDependency> dependencies)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(dependencies.IsValid, nameof(dependencies));
            // An empty dependency list is rejected, so a mask without dependencies cannot be built
            // through this class.
            Guard.ThrowIf.Argument.NegativeOrZero(dependencies.Count, nameof(dependencies));

            _dependencies = dependencies;
        }

        /// <inheritdoc/>
        public bool IsBuildingForEvaluation => false;

        /// <inheritdoc/>
        public void Append(string substring)
        {
            Guard.ThrowIf.Argument.IsNull(substring, nameof(substring));

            _expression.Append(substring);
        }

        /// <summary>
        /// Формирует <see cref="IfcMappingPropertyImportMask"/> из результата вызовов
        /// других методов.
        /// </summary>
        public IfcMappingPropertyImportMask Build()
        {
            // The dependency list is passed through as given, independent of which placeholders
            // the text contains.
            return new IfcMappingPropertyImportMask(_expression.ToString(), _dependencies);
        }
    }
}
