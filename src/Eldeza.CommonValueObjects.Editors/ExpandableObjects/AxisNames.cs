/*
 * Holds the axis labels X, Y and Z as internal string constants.
 */
namespace Eldeza.CommonValueObjects.Editors.ExpandableObjects
{
    internal static class AxisNames
    {
        public const string X = "X";
        public const string Y = "Y";
        public const string Z = "Z";
    }
}
