namespace Eldeza.Specification.Visualization.ViewModel;

/// <summary>
/// A selectable item of the specification: a chapter or a group of rows.
/// </summary>
internal interface ISpecificationItem;
