/*
 * Declares StartNew, which takes an Action and returns an IWorkerTask.
 */
using System;

namespace ValleVex.Threading.Workers
{
    public interface ITaskFactory
    {
        IWorkerTask StartNew(Action action);
    }
}
