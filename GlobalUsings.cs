// Usings that several files (ScaledRendering.cs, FastGdiTextRendering.cs) rely on; System.Threading
// is left out, as it would make Timer ambiguous in TouchableView.cs.
global using System;
global using System.Collections.Generic;
