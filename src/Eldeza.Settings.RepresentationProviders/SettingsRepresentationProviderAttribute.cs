/*
 * Class-only marker by which the registrator finds settings tree providers to register.
 */
using System;

namespace Eldeza.Settings.RepresentationProviders
{
  [AttributeUsage(AttributeTargets.Class)]
  internal sealed class SettingsRepresentationProviderAttribute : Attribute
  { }
}
