/*
 * Each call to Create returns a new, unset ResetEvent.
 */
namespace ValleVex.Threading.Events
{
    public class ResetEventFactory : IResetEventFactory
    {
        public IResetEvent Create()
        {
            return new ResetEvent();
        }

    }
}
