/*
 * Declares an empty internal sealed attribute class named EmbeddedAttribute in this namespace.
 */
namespace Microsoft.CodeAnalysis
{
    internal sealed class EmbeddedAttribute : System.Attribute
    {
    }
}
