/*
 * Covariant visitor with one Visit overload per concrete status-log type.
 */
namespace ValleVex.Iredes.Entities.Iredes
{
    public interface IIredesStatusLogVisitor <out T>
    {
        T Visit(PitViperStatusLog statusLog);
        T Visit(D65StatusLog statusLog);
    }
}
