namespace ValleVex.ManagerShell.Gui.BrowserTree
{
    /// <summary>
    /// Placeholder child of a tree item whose children are not loaded yet; it makes the expander
    /// show and is replaced by the real children when they are loaded.
    /// </summary>
    public class DummyTreeItem
    {
    }
}
