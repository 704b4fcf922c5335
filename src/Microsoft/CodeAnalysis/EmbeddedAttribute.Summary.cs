namespace Microsoft.CodeAnalysis;

/// <summary>
/// Specifies that the attributed type is embedded from source into the consuming assembly.
/// </summary>
#pragma warning disable CA1812
internal sealed partial class EmbeddedAttribute : Attribute
{ }
#pragma warning restore CA1812
