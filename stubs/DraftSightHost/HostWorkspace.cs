// Stand-in for the CAD host: the workspace and its ribbon system menu, whose items make the window's File menu.
using System;
using System.Collections.Generic;
using System.Linq;
using DraftSight.Interop.dsAutomation;

namespace DraftSightHost
{
    public class HostWorkspace : Workspace
    {
        private readonly HostRibbonSystemMenu menu = new HostRibbonSystemMenu();

        public HostRibbonSystemMenu Menu => menu;
        public RibbonSystemMenu GetRibbonSystemMenu() => menu;
    }

    public class HostRibbonSystemMenu : RibbonSystemMenu
    {
        public const string HostApiUid = "DraftSightHost";
        private readonly List<HostRibbonSystemMenuItem> items = new List<HostRibbonSystemMenuItem>();

        public HostRibbonSystemMenu()
        {
            foreach (var (id, label) in new[] { ("ID_OPEN", "&Open..."), ("ID_SAVE", "&Save"), ("ID_SAVEAS", "Save &As..."), ("ID_CLOSE", "&Close"), ("ID_EXIT", "E&xit") })
                items.Add(new HostRibbonSystemMenuItem(this, HostApiUid, id, label));
        }

        /// <summary>Raised when an item is inserted or removed, so the File menu can follow.</summary>
        public event Action Changed;

        public IReadOnlyList<HostRibbonSystemMenuItem> Items => items;
        public object GetRibbonSystemMenuItems() => items.Cast<object>().ToArray();

        /// <summary>Inserts at a 1-based position (clamped to the menu).</summary>
        public void InsertRibbonSystemMenuItem(string apiUid, dsRibbonItemType_e itemType, int position, string label, string id)
        {
            items.Insert(Math.Max(0, Math.Min(position - 1, items.Count)), new HostRibbonSystemMenuItem(this, apiUid, id, label));
            Changed?.Invoke();
        }

        internal void Remove(HostRibbonSystemMenuItem item)
        {
            if (items.Remove(item)) Changed?.Invoke();
        }
    }

    public class HostRibbonSystemMenuItem : RibbonSystemMenuItem
    {
        private readonly HostRibbonSystemMenu menu;
        private readonly string apiId, id;

        public HostRibbonSystemMenuItem(HostRibbonSystemMenu menu, string apiId, string id, string label)
        {
            (this.menu, this.apiId, this.id, Label) = (menu, apiId, id, label);
        }

        public string Label { get; }
        public string GetApiID() => apiId;
        public string GetID() => id;
        public void Remove() => menu.Remove(this);
    }
}
