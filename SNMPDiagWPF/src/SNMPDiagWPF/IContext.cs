/*
 * Abstracts running an action through a context, either directly with Invoke or queued with
 * BeginInvoke.
 */
using System;

namespace SNMPDiagWPF
{
    public interface IContext
    {
        void Invoke(Action action);
        void BeginInvoke(Action action);
    }
}
