/*
 * Receives the output of formula substrings as they are appended: text goes to a string buffer and
 * field identifiers go to an ordered list. Build pairs both into evaluation dependencies. An
 * identifier's position in the list is the index used by its placeholder in the text.
 */
using Eldeza.Editor.Basic.Events;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using System.Text;

namespace Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing
{
    /// <summary>Builder for deferred construction of formula references.</summary>
    public sealed class IndirectFormulaReferenceBuilder : IExpressionBuilder
    {
        /// <summary>
        /// Always reports that it is building for evaluation.
        /// </summary>
        public bool IsBuildingForEvaluation => true;

        public void AddFieldIdentifier(IndirectInstanceFieldId id)
        {
            _fieldIdentifiersBuilder.Add(id);
        }

        /// <summary>
        /// Property substrings read this as the next placeholder index.
        /// </summary>
        public int GetFieldIdentifiersCount() => _fieldIdentifiersBuilder.Count;

        public void Append(string substring)
        {
            Guard.ThrowIf.Argument.IsNull(substring, nameof(substring));
            _stringBuilder.Append(substring);
        }

        public IndirectFormulaEvaluationDependencies Build()
        {
            // Text and identifiers are returned in the order they were appended.
            return new IndirectFormulaEvaluationDependencies(_stringBuilder.ToString(),
                _fieldIdentifiersBuilder.MoveToConstant());
        }

        private readonly StringBuilder _stringBuilder = new StringBuilder();
        private ConstantList<IndirectInstanceFieldId>.Builder _fieldIdentifiersBuilder = ConstantList.CreateBuilder<IndirectInstanceFieldId>(0);
    }
}
