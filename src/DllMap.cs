using System;
using System.Collections.Generic;

namespace std
{
    // Maps the fiscal module's function names to their entry points.
    class DllMap : Dictionary<String, IntPtr>
    {
    }
}
