/*
 * Pairs a compared product-tree node with the text explaining why the imported construction
 * differs from it.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Import.Commands.IfcModelConstructions;

namespace Eldeza.ImportToProject.Visualization.IfcModelConstructions
{
    internal readonly record struct IfcModelConstructionMismatch(
        IfcModelConstructionProductTree.Node ComparedConstruction,
        string Reason)
    {
    }
}
