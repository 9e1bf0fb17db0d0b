using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.Model;

/// <summary>
/// A cross profile of a linear element (e.g. duct or pipe).
/// </summary>
public sealed class LinearProfile
{
    /// <summary>
    /// The private constructor leaves Circle, Rectangle and Of as the only ways to build a profile.
    /// </summary>
    private LinearProfile(PipeProfileType profileType, Length sizeX, Length sizeY)
    {
        ProfileType = profileType;
        SizeX = sizeX;
        SizeY = sizeY;
    }

    /// <summary>
    /// The profile type (round or rectangular).
    /// </summary>
    public PipeProfileType ProfileType { get; }

    /// <summary>
    /// A size along the cross section x axis. Equal to a diameter in a case of a round section.
    /// </summary>
    public Length SizeX { get; }

    /// <summary>
    /// A size along the cross section y axis. Equal to a diameter in a case of a round section.
    /// </summary>
    public Length SizeY { get; }

    /// <summary>
    /// Creates a circular profile.
    /// </summary>
    public static LinearProfile Circle(Length diameter)
    {
        Guard.ThrowIf.Argument.IsNull(diameter);
        // A round profile stores the diameter in both sizes, so code reading SizeX and SizeY needs
        // no special case for circles.
        return new LinearProfile(PipeProfileType.Ellipse, diameter, diameter);
    }

    /// <summary>
    /// Creates a rectangular profile.
    /// </summary>
    public static LinearProfile Rectangle(Length sizeX, Length sizeY)
    {
        Guard.ThrowIf.Argument.IsNull(sizeX);
        Guard.ThrowIf.Argument.IsNull(sizeY);
        return new LinearProfile(PipeProfileType.Rect, sizeX, sizeY);
    }

    /// <summary>
    /// Takes the profile type as given, so a circle built here may have two different sizes.
    /// </summary>
    internal static LinearProfile Of(PipeProfileType profileType, Length sizeX, Length sizeY)
    {
        Guard.ThrowIf.Argument.IsNull(sizeX);
        Guard.ThrowIf.Argument.IsNull(sizeY);
        return new LinearProfile(profileType, sizeX, sizeY);
    }
}
