/*
 * Declares Create, which returns an IResetEvent.
 */
namespace ValleVex.Threading.Events
{
    public interface IResetEventFactory
    {
        IResetEvent Create();
    }
}
