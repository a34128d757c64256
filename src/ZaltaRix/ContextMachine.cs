// ====================================================================== normal
using System.Collections;
using System.Collections.Generic;

namespace ZaltaRix
{
    /// <summary>
    /// Returns an enumerator, so a transition can be stepped over several MoveNext calls;
    /// is_entering tells entering from leaving.
    /// </summary>
    public delegate System.Collections.IEnumerator ContextTransition(bool is_entering);
} // namespace ZaltaRix
