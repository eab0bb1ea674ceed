// Stand-in for the Microsoft Office core types (office.dll): only the members ValleVex.Reporting uses.
namespace Microsoft.Office.Core
{
    public enum MsoTriState
    {
        msoTrue = -1
    }
}
