// Several files (ScaledRendering.cs, FastGdiTextRendering.cs) were written for implicit usings;
// only these two are taken, as System.Threading would make Timer ambiguous in TouchableView.cs.
global using System;
global using System.Collections.Generic;
