using System;

namespace Eldeza.CadViewDocuments.Stamps;

/// <summary>
/// A kind of table placed in a stamp (a table reference, a register, ...), known by the type of its table data.
/// </summary>
internal interface ITableInStampKind
{
    /// <summary>
    /// The type of the kind's table data.
    /// </summary>
    Type DataType { get; }

    /// <summary>
    /// Creates the reader of the cut jobs of the kind's tables.
    /// </summary>
    ITableInStampCutJobReader CreateCutJobReader(
        IConcurrentStampPartsProvider stampPartsProvider,
        IConcurrentTableReferenceBlockPreparerFactory tableReferenceBlockPreparerFactory,
        IConcurrentDocumentationRegisterBlockPreparerFactory documentationRegisterBlockPreparerFactory,
        IConcurrentTableInStampLayoutWriter layoutWriter);
}
