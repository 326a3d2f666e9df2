// Namespaces that the files of this folder name in their usings but whose types this program
// does not have (the terrain shapes, the OpenGL and timing libraries, the aviation core). They
// are declared so those using lines stay as written.
namespace Garvelix.Aviation.Core
{
}

namespace Garvelix.Mapping.Shapes
{
}

namespace Garvelix.OpenGl
{
}

namespace Garvelix.PelroZo.Timing
{
}

namespace Garvelix.PelroZo.Data
{
}
