/*
 * Bit flags where Both sets both bits, since 1 | 2 = 3.
 */
using System;

namespace Telvatra.Utilities.Scripts.Attributes
{
    [Flags]
    public enum ButtonWorkType
    {
        EditorOnly = 1, RunTimeOnly = 2, Both = 3
    }
    
    
}
