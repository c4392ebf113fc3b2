/*
 * Tags a parameter, property or field with one name string, kept in a Name property that only the
 * constructor sets, for code reading attributes by reflection.
 */
using System;

namespace Honeywell.CPOpen.Tool.ICS.Presentation.Annotations
{
  [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Field)]
  public sealed class ValueProviderAttribute : Attribute
  {
    public ValueProviderAttribute([NotNull] string name)
    {
      Name = name;
    }

    [NotNull] public string Name { get; private set; }
  }
}
