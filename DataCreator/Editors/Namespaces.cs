// The ESRI translator and drawing namespaces, which AirfieldMapperForm.cs names in its usings.
// No types of this program lie in them.
namespace Garvelix.Aviation.Translators.ESRI
{
}

namespace Garvelix.Drawing
{
}
