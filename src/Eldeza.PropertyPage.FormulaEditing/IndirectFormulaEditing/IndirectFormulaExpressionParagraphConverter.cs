/*
 * Supplies the indirect-formula substring types to the shared paragraph converter base: a
 * dedicated new-line substring for line breaks, and a plain text substring for text, which rejects
 * null.
 */
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ExpressionEditor.Visualization;

namespace Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class IndirectFormulaExpressionParagraphConverter
	: ExpressionParagraphConverterBase<IIndirectFormulaSubstring>
{
	protected override IIndirectFormulaSubstring CreateNewLineSubstring()
	{
		return new IndirectFormulaNewLineSubstring();
	}

	/// <exception cref="ArgumentException"/>
	protected override IIndirectFormulaSubstring CreateTextSubstring(string text)
	{
		Guard.ThrowIf.Argument.IsNull(text);

		return new IndirectFormulaTextSubstring(text);
	}
}
