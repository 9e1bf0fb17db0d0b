/*
 * Marks creator classes for registration by the creator registrator.
 */
using System;

namespace Eldeza.Settings.ControlFactory.ControlCreators;

[AttributeUsage(AttributeTargets.Class, Inherited = false)]
internal sealed class SettingsControlCreatorAttribute : Attribute
{
}
