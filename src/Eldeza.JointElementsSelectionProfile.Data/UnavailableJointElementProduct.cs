namespace Eldeza.JointElementsSelectionProfile.Data;

/// <summary>
/// A joint element product that a rule names but that cannot be chosen, and why.
/// </summary>
public sealed class UnavailableJointElementProduct
{
	public UnavailableJointElementProduct(string productName, JointElementProductUnavailabilityReason reason)
	{
		Guard.ThrowIf.Argument.IsNull(productName, nameof(productName));
		ProductName = productName;
		Reason = reason;
	}

	public string ProductName { get; }

	public JointElementProductUnavailabilityReason Reason { get; }
}
