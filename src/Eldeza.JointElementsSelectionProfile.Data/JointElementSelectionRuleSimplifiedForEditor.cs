using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.JointElementsSelectionProfile.Data;

/// <summary>
/// 	Правило по выбору оборудования на элемент присоединения. Данная реализация предназначена для использования только
/// 		1. В Редакторе профилей выбора оборудования, когда пользователю предоставляется возможность совместного редактирования
/// 			всех правил разом в табличном виде. Конечно, в данном случае мы не можем совершенно работать со случаем, когда 
/// 			либо сопоставителей, либо фильтров больше, чем 1.
/// </summary>
public sealed class JointElementSelectionRuleSimplifiedForEditor
	: IEquatable<JointElementSelectionRuleSimplifiedForEditor>
{
    /// <summary>
    /// There are no guards here. Each bound is an OptionalLength and any of them may be absent.
    /// Nothing checks that a minimum is no larger than its maximum, so a row with MinWidth above
    /// MaxWidth is accepted as given.
    /// </summary>
    public JointElementSelectionRuleSimplifiedForEditor(
        JointElementSelectionRuleId? ruleId,
        ProductId masterProductId,
        OptionalLength minWidth,
        OptionalLength maxWidth,
        OptionalLength minHeight,
        OptionalLength maxHeight)
    {
        RuleId = ruleId;
        MasterProductId = masterProductId;
        MinWidth = minWidth;
        MaxWidth = maxWidth;
        MinHeight = minHeight;
        MaxHeight = maxHeight;
    }
    
    
    public JointElementSelectionRuleId? RuleId { get; }

    public ProductId MasterProductId { get; }

    public OptionalLength MinWidth { get; }
    
    public OptionalLength MaxWidth { get; }

    public OptionalLength MinHeight { get; }
    
    public OptionalLength MaxHeight { get; }

    
    public bool Equals(JointElementSelectionRuleSimplifiedForEditor? other)
    {
        if (other is null)
            return false;
        
        if (ReferenceEquals(this, other)) 
            return true;

        // All six fields take part in equality, so changing any single bound makes the value
        // unequal. This lets the editor detect edited rows by comparison.
        return 
            RuleId == other.RuleId && 
            MasterProductId == other.MasterProductId && 
            MinWidth.Equals(other.MinWidth) && 
            MaxWidth.Equals(other.MaxWidth) && 
            MinHeight.Equals(other.MinHeight) && 
            MaxHeight.Equals(other.MaxHeight);
    }
    

    public override bool Equals(object? obj) => 
	    ReferenceEquals(this, obj) || 
	    obj is JointElementSelectionRuleSimplifiedForEditor other && Equals(other);

    /// <summary>
    /// The hash combines the same six fields that Equals compares, which keeps the two consistent.
    /// </summary>
    public override int GetHashCode() =>
        HashCode.Combine(RuleId, MasterProductId, MinWidth, MaxWidth, MinHeight, MaxHeight);
}
