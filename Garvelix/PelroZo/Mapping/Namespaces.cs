// Namespaces that the files of this folder name in their usings but that hold no types in this
// program (the terrain shapes, the OpenGL and timing libraries, the aviation core).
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
