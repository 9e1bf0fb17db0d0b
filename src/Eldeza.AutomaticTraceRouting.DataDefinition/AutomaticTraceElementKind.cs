namespace Eldeza.AutomaticTraceRouting.DataDefinition;

/// <summary>
/// Tells which kind of element a route element is.
/// </summary>
public static class AutomaticTraceElementKind
{
    extension(AutomaticTraceElement element)
    {
        public bool IsStraightElement() => element.TryGetStraightElement(out _);

        public bool IsJointElement() => element.TryGetJointElement(out _);
    }

    extension(TypedJointElement element)
    {
        /// <summary>
        /// The id of the joint element's product.
        /// </summary>
        public Eldeza.ModelsRepository.DataProvider.ProductId ProductId => element.JointElement.ProductId;
    }
}
