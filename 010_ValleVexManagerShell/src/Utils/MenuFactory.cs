/*
 * Builds WPF menu controls from ShellMenuItem descriptions, for drop-down menus and for
 * tree-object context menus. Both paths end in CreateToolStripMenuItem, which turns each
 * description into a Separator or a MenuItem wired to its click callback. The resulting controls
 * are loaded into the target's Items through ResetTo. For a context menu, a fixed block of
 * standard commands (open view, cut, copy, paste, delete, rename) is built first, and each command
 * is enabled by a matching Is...Possible check over the selection. The selection's own items
 * follow that block, with a separator between the two only when both are non-empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using ValleVex.ManagerShell.Interfaces;
using ValleVex.Wpf.Extensions;

namespace ValleVex.ManagerShell.Utils;

internal class MenuFactory
{
    /// <summary>
    /// Appended to every standard command label.
    /// </summary>
    private const string Ellipsis = "...";

    public void FillDropDownMenu(MenuItem menu, IEnumerable<ShellMenuItem> shellMenuItems)
    {
        var menuItems = CreateMenuItems(shellMenuItems);
        menu.Items.ResetTo(menuItems);
    }

    private IEnumerable<object> CreateMenuItems(IEnumerable<ShellMenuItem> shellMenuItems)
    {
        // ToList builds the controls once here, so enumerating the result later does not create
        // new ones.
        return shellMenuItems.Select(CreateToolStripMenuItem).ToList();
    }

    public object CreateToolStripMenuItem(ShellMenuItem shellItem)
    {
        // The shared Separator entry becomes a WPF Separator with no header, callback or state.
        if (shellItem == ShellMenuItem.Separator)
        {
            return new Separator();
        }

        // Starts with an empty Image as the icon, which is replaced only when the item has an
        // image of its own.
        var newItem = new MenuItem { Icon = new Image(), Header = shellItem.Text };

        // The callback runs at click time, so it sees the tree objects as they are then; WPF
        // raises no Click on a disabled item.
        newItem.Click += (_, _) => shellItem.ClickCallback();

        if (shellItem.Image != null)
        {
            var image = new Image { Source = shellItem.Image };

            newItem.Icon = image;
        }

        newItem.IsEnabled = shellItem.IsEnabled;

        newItem.IsChecked = shellItem.IsChecked;

        return newItem;
    }


    public void FillContextMenu(ContextMenu contextMenu, ITreeObject? parentTreeObject, IEnumerable<ITreeObject> activeTreeObjects, Action renameCallback)
    {
        // Reuses the sequence when it is already a list, so the repeated Count, First and All
        // calls below don't rerun a deferred query.
        var treeObjectList = activeTreeObjects as IList<ITreeObject> ?? activeTreeObjects.ToList();

        var standardMenuItems = CreateStandardMenuItems(parentTreeObject, treeObjectList, renameCallback);

        // First needs at least one active object; on an empty sequence it throws
        // InvalidOperationException.
        var firstItem = treeObjectList.First();

        // A single selected object supplies its own context items; with several, the first object
        // builds the items for the whole list.
        var customMenuItems = treeObjectList.Count == 1 ? firstItem.CreateContextMenuItems().ToList() : firstItem.CreatMultiselectShellMenuItems(treeObjectList).ToList();
        var menuItems = ConcatenateWithSeparator(standardMenuItems, customMenuItems);
        var menuItemCollection = CreateMenuItems(menuItems);

        contextMenu.Items.ResetTo(menuItemCollection);
    }

    private static IEnumerable<ShellMenuItem> CreateStandardMenuItems(ITreeObject? parentTreeObject, IEnumerable<ITreeObject> activeTreeObjects, Action renameCallback)
    {
        return CreateStandardShellMenuItems(parentTreeObject, activeTreeObjects, renameCallback);
    }

    /// <summary>
    /// Compares exact runtime types, so an object of a base type and one of a derived type count as
    /// different and give false. An empty sequence also gives false.
    /// </summary>
    private static bool AreAllItemsOfSameType<T>(IEnumerable<T> items)
    {
        if (!items.Any())
        {
            return false;
        }

        var typeOfFirstItem = items.First().GetType();

        return items.All(x => x.GetType() == typeOfFirstItem);
    }

    private static IEnumerable<ShellMenuItem> CreateStandardShellMenuItems(ITreeObject? parentTreeObject, IEnumerable<ITreeObject> activeTreeObjects, Action renameCallback)
    {
        // If any selected object opts out, the whole standard block is dropped, leaving only the
        // custom items and no separator.
        var standardContextMenusIsDisabled = !activeTreeObjects.All(to => to.IncludeStandardContextMenuItems);
        if (standardContextMenusIsDisabled)
        {
            return new List<ShellMenuItem>();
        }

        // Seven entries in fixed order: open view, separator, cut, copy, paste, delete, rename.
        // Wherever a Get...Callback returns null, the matching check also returns false, so that
        // item is disabled.
        var standardMenuItems = new List<ShellMenuItem>
        {
            CreateOpenViewItem(GetOpenViewCallback(activeTreeObjects), IsOpenViewPossibleForTreeObjects(activeTreeObjects)),
            ShellMenuItem.Separator,
            CreateCutItem(GetCutCallback(activeTreeObjects), IsCutPossibleForTreeObjects(activeTreeObjects)),
            CreateCopyItem(GetCopyCallback(activeTreeObjects), IsCopyPossibleForTreeObjects(activeTreeObjects)),
            CreatePasteItem(GetPasteCallback(parentTreeObject, activeTreeObjects), IsPastePossibleForTreeObjects(parentTreeObject, activeTreeObjects)),
            CreateDeleteItem(GetDeleteCallback(activeTreeObjects), IsDeletePossibleForTreeObjects(activeTreeObjects)),
            CreateRenameItem(renameCallback, IsRenamePossibleForTreeObjects(activeTreeObjects))
        };

        return standardMenuItems;
    }

    private static ShellMenuItem CreateOpenViewItem(Action clickCallback, bool enabled)
    {
        return new ShellMenuItem(Properties.Resources.OPEN_VIEW + Ellipsis, clickCallback, enabled, ResourceImages.WindowView);
    }

    /// <summary>
    /// Open view applies only to a single selection; zero or two and more objects give a null
    /// callback.
    /// </summary>
    private static Action? GetOpenViewCallback(IEnumerable<ITreeObject> activeTreeObjects)
    {
        if (activeTreeObjects.Count() != 1)
        {
            return null;
        }

        return activeTreeObjects.First().OpenView;
    }
    
    /// <summary>
    /// The first active object handles paste; with nothing selected, paste falls back to the
    /// parent, and the result is null when both are missing.
    /// </summary>
    public static Action? GetPasteCallback(ITreeObject? parentTreeObject, IEnumerable<ITreeObject> activeTreeObjects)
    {
        if (activeTreeObjects.Any())
        {
            return activeTreeObjects.First().OnPaste;
        }

        if (parentTreeObject != null)
        {
            return parentTreeObject.OnPaste;
        }

        return null;
    }

    public static bool IsOpenViewPossibleForTreeObjects(IEnumerable<ITreeObject> treeObjects)
    {
        return treeObjects.Count() == 1 && treeObjects.First().IsOpenViewPossible;
    }

    private static ShellMenuItem CreateCutItem(Action clickCallback, bool enabled)
    {
        return new ShellMenuItem(Properties.Resources.CUT + Ellipsis, clickCallback, enabled, ResourceImages.Cut);
    }

    private static ShellMenuItem CreateCopyItem(Action clickCallback, bool enabled)
    {
        return new ShellMenuItem(Properties.Resources.COPY + Ellipsis, clickCallback, enabled, ResourceImages.Copy);
    }

    private static ShellMenuItem CreatePasteItem(Action clickCallback, bool enabled)
    {
        return new ShellMenuItem(Properties.Resources.PASTE + Ellipsis, clickCallback, enabled, ResourceImages.Paste);
    }

    private static ShellMenuItem CreateDeleteItem(Action clickCallback, bool enabled)
    {
        return new ShellMenuItem(Properties.Resources.DELETE + Ellipsis, clickCallback, enabled, ResourceImages.Delete);
    }

    private static ShellMenuItem CreateRenameItem(Action clickCallback, bool enabled)
    {
        return new ShellMenuItem(Properties.Resources.RENAME + Ellipsis, clickCallback, enabled, ResourceImages.Rename);
    }

    private static Action? GetCopyCallback(IEnumerable<ITreeObject> activeTreeObjects)
    {
        if (!activeTreeObjects.Any())
        {
            return null;
        }

        // The lambda captures the sequence and reads it at click time; the first object performs
        // the copy for every selected object.
        return () => activeTreeObjects.First().OnCopy(activeTreeObjects);
    }

    private static Action? GetCutCallback(IEnumerable<ITreeObject> activeTreeObjects)
    {
        if (!activeTreeObjects.Any())
        {
            return null;
        }

        // Same pattern as copy: the first object cuts the whole selection.
        return () => activeTreeObjects.First().OnCut(activeTreeObjects);
    }

    private static Action? GetDeleteCallback(IEnumerable<ITreeObject> activeTreeObjects)
    {
        if (!activeTreeObjects.Any())
        {
            return null;
        }

        // Same pattern as copy: the first object deletes the whole selection.
        return () => activeTreeObjects.First().OnDelete(activeTreeObjects);
    }

    public static bool IsRenamePossibleForTreeObjects(IEnumerable<ITreeObject> treeObjects)
    {
        return treeObjects.Count() == 1 && treeObjects.First().IsRenamePossible;
    }

    /// <summary>
    /// An empty selection with a parent uses the parent's flag; otherwise exactly one selected
    /// object must allow paste, so a multi-selection is never pasteable.
    /// </summary>
    public static bool IsPastePossibleForTreeObjects(ITreeObject? parentTreeObject, IEnumerable<ITreeObject> treeObjects)
    {
        if (!treeObjects.Any() && parentTreeObject != null)
        {
            return parentTreeObject.IsPastePossible;
        }

        return treeObjects.Count() == 1 && treeObjects.First().IsPastePossible;
    }

    public static bool IsDeletePossibleForTreeObjects(IEnumerable<ITreeObject> treeObjects)
    {
        // Delete, cut and copy need a non-empty, single-type selection in which every object
        // allows the action. For example, three objects of one type where one refuses delete give
        // false.
        if (treeObjects.Any() && AreAllItemsOfSameType(treeObjects))
        {
            return treeObjects.All(to => to.IsDeletePossible);
        }

        return false;
    }

    public static bool IsCutPossibleForTreeObjects(IEnumerable<ITreeObject> treeObjects)
    {
        if (treeObjects.Any() && AreAllItemsOfSameType(treeObjects))
        {
            return treeObjects.All(to => to.IsCutPossible);
        }

        return false;
    }

    public static bool IsCopyPossibleForTreeObjects(IEnumerable<ITreeObject> treeObjects)
    {
        if (treeObjects.Any() && AreAllItemsOfSameType(treeObjects))
        {
            return treeObjects.All(to => to.IsCopyPossible);
        }

        return false;
    }

    private static IEnumerable<ShellMenuItem> ConcatenateWithSeparator(IEnumerable<ShellMenuItem> standardShellMenuItems,
                                                                       IEnumerable<ShellMenuItem> customShellMenuItems)
    {
        // An empty block is returned as it is, so no leading or trailing separator appears. For
        // example, seven standard and two custom items give ten entries, with the separator at
        // index 7.
        if (!standardShellMenuItems.Any())
        {
            return customShellMenuItems;
        }

        if (!customShellMenuItems.Any())
        {
            return standardShellMenuItems;
        }

        var separator = new List<ShellMenuItem> { ShellMenuItem.Separator };

        return standardShellMenuItems.Concat(separator).Concat(customShellMenuItems);
    }
}
