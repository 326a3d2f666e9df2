// Namespaces that AirfieldMapperForm.cs names in its usings but whose types this program does not
// have (the ESRI translators and the older drawing library). They are declared so those using
// lines stay as written.
namespace Garvelix.Aviation.Translators.ESRI
{
}

namespace Garvelix.Drawing
{
}
