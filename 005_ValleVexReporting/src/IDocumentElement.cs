/*
 * Document part that passes itself to an IDocumentElementVisitor for type-specific handling.
 */
namespace ValleVex.Reporting
{
    public interface IDocumentElement
    {
        void Accept(IDocumentElementVisitor visitor);
    }
}
