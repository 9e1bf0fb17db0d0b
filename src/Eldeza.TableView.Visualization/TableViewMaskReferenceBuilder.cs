/*
 * Collects a mask expression piece by piece. Append adds text, and the Add methods record the
 * counter, field and nested field identifiers the mask refers to. SummationKind can be set at any
 * time before Build, which then packs the text, the three identifier lists and the current
 * summation kind into one MaskWithDependencies. The count methods let a caller see how many
 * identifiers of each kind have been added so far.
 */
using System.Text;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.TableView.Visualization;

public sealed class TableViewMaskReferenceBuilder : IExpressionBuilder
{
    private readonly StringBuilder _stringBuilder = new();
    private ConstantList<InstanceId>.Builder _counterIdsBuilder = ConstantList.CreateBuilder<InstanceId>();
    private ConstantList<FamilyFieldIdInHierarchy>.Builder _fieldIdentifiersBuilder = ConstantList.CreateBuilder<FamilyFieldIdInHierarchy>();
    private ConstantList<NestedFamilyFieldIdInHierarchy>.Builder _nestedFamilyFieldIdentifiersBuilder = ConstantList.CreateBuilder<NestedFamilyFieldIdInHierarchy>();

    public SummationKind SummationKind { get; set; }

    public bool IsBuildingForEvaluation => true;

    public void AddCounterId(InstanceId id)
    {
        _counterIdsBuilder.Add(id);
    }

    public void AddFieldIdentifier(FamilyFieldIdInHierarchy id)
    {
        Guard.ThrowIf.Argument.IsNull(id);
        _fieldIdentifiersBuilder.Add(id);
    }

    public void AddNestedFamilyFieldIdentifier(NestedFamilyFieldIdInHierarchy id)
    {
        Guard.ThrowIf.Argument.IsNull(id);
        _nestedFamilyFieldIdentifiersBuilder.Add(id);
    }

    public int GetCounterIdsCount()
    {
        return _counterIdsBuilder.Count;
    }

    public int GetFieldIdentifiersCount()
    {
        return _fieldIdentifiersBuilder.Count;
    }

    public int GetNestedFamilyFieldIdentifiersCount()
    {
        return _nestedFamilyFieldIdentifiersBuilder.Count;
    }

    public void Append(string substring)
    {
        Guard.ThrowIf.Argument.IsNull(substring);
        _stringBuilder.Append(substring);
    }

    public MaskWithDependencies Build()
    {
        // The text builder is not cleared, so a later Build returns this same text plus anything
        // appended since.
        var mask = _stringBuilder.ToString();
        // The three identifier lists are taken through MoveToConstant in field, nested field and
        // counter order, which matches the order of the MaskWithDependencies arguments.
        var fieldIdentifiers = _fieldIdentifiersBuilder.MoveToConstant();
        var nestedFamilyFieldIdentifiers = _nestedFamilyFieldIdentifiersBuilder.MoveToConstant();
        var counterIds = _counterIdsBuilder.MoveToConstant();
        // SummationKind is read only at Build time, so changes to the property after this call do
        // not affect the result.
        var summationKind = SummationKind;
        return new MaskWithDependencies(
            mask,
            fieldIdentifiers,
            nestedFamilyFieldIdentifiers,
            counterIds,
            summationKind);
    }
}
