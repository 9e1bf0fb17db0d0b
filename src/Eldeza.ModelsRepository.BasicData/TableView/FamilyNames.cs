namespace Eldeza.ModelsRepository.BasicData.TableView;

/// <summary>
/// Names of the table view families and of the property groups they share.
/// </summary>
public static class FamilyNames
{
    public const string TableViewColumnReflection = nameof(TableViewColumnReflection);

    public const string TableViewFilter = nameof(TableViewFilter);

    public const string TableViewFilterByFamily = nameof(TableViewFilterByFamily);

    public const string TableViewFilterByReferencedObject = nameof(TableViewFilterByReferencedObject);

    public const string TableViewGroup = nameof(TableViewGroup);

    public const string Counter = nameof(Counter);

    public const string GlobalCounter = nameof(GlobalCounter);

    public const string ColumnsProperties = nameof(ColumnsProperties);
}
