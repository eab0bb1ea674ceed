/*
 * Declares Run, which takes an Action and returns a Task.
 */
using System;
using System.Threading.Tasks;

namespace ValleVex.Threading
{
    public interface IThreadRunner
    {
        Task Run(Action action);
    }
}
