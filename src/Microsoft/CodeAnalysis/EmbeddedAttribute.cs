/*
 * Declares an internal, sealed, non-inherited attribute in the Microsoft.CodeAnalysis namespace
 * that can be applied more than once to types and members.
 */
namespace Microsoft.CodeAnalysis
{
    // Polyfill：Blazor .razor.g.cs 中的可空性注解需要此类型
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface | AttributeTargets.Delegate | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.ReturnValue, AllowMultiple = true, Inherited = false)]
    internal sealed partial class EmbeddedAttribute : Attribute
    {
        /// <summary>
        /// The attribute carries no data, so applying it only marks its target.
        /// </summary>
        public EmbeddedAttribute()
        {
        }
    }
}
