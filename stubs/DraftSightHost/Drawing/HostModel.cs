// Stand-in for the CAD host: the model and sheets of a drawing, their sketch managers, selection and coordinate systems.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DraftSight.Interop.dsAutomation;

namespace DraftSightHost
{
    public class HostModel : HostObject, Model
    {
        public bool Active { get; set; } = true;

        public bool IsActive() => Active;
        public SketchManager GetSketchManager() => new HostSketchManager(Drawing, null);
        public CustomData GetCustomData(string applicationName) => GetData(applicationName);

        public void SetCustomData(string applicationName, CustomData data)
        {
            SetData(applicationName, data);
            Drawing.OnChanged();
        }
    }

    public class HostSheet : HostObject, Sheet
    {
        [AlwaysWritten] public string Name { get; set; }
        public bool Active { get; set; }

        public bool IsActive() => Active;
        public SketchManager GetSketchManager() => new HostSketchManager(Drawing, Name);
    }

    /// <summary>The entities of one space: the model (sheet null) or a sheet; block contents are not part of it.</summary>
    public class HostSketchManager : SketchManager
    {
        private readonly HostDrawing drawing;
        private readonly string sheet;

        internal HostSketchManager(HostDrawing drawing, string sheet) { this.drawing = drawing; this.sheet = sheet; }

        internal IEnumerable<HostEntity> Entities =>
            drawing.Entities.Where(e => e.Block == null && string.Equals(e.Sheet, sheet, StringComparison.OrdinalIgnoreCase));

        /// <summary>
        /// The entities of the space that the filter (when active) lets through, on the given layers
        /// (a name, an array of names, or null for all; hidden, frozen and locked layers included), in
        /// drawing order. Both outs are null when nothing matches.
        /// </summary>
        public void GetEntities(SelectionFilter filter, object layerNames, out object types, out object entities)
        {
            string[] layers = layerNames is string one ? new[] { one }
                : layerNames is IEnumerable many ? many.Cast<object>().Select(o => o?.ToString()).ToArray() : null;
            HostEntity[] found = Entities.Where(e => (filter as HostSelectionFilter)?.Accepts(e) != false
                && (layers == null || layers.Any(l => string.Equals(l, e.Layer, StringComparison.OrdinalIgnoreCase)))).ToArray();
            HostSelectionManager.Output(found, out types, out entities);
        }
    }

    /// <summary>Entity types to let through; it filters only while Active. No types (after Clear) lets everything through.</summary>
    public class HostSelectionFilter : SelectionFilter
    {
        private readonly List<dsObjectType_e> types = new List<dsObjectType_e>();

        public bool Active { get; set; }
        public void AddEntityType(dsObjectType_e type) { if (!types.Contains(type)) types.Add(type); }
        public void Clear() => types.Clear();

        internal bool Accepts(HostEntity entity) => !Active || types.Count == 0 || types.Contains(entity.ObjectType);
    }

    /// <summary>
    /// Window selection in the active space (the model when it is active, else the active sheet):
    /// every entity that crosses or touches the window, on a shown and thawed layer, that the active
    /// filter lets through. The result becomes both the Current and the Previous set.
    /// </summary>
    public class HostSelectionManager : SelectionManager
    {
        private readonly HostDrawing drawing;
        private readonly HostSelectionFilter filter = new HostSelectionFilter();
        private readonly Dictionary<dsSelectionSetType_e, HostEntity[]> sets = new Dictionary<dsSelectionSetType_e, HostEntity[]>();

        internal HostSelectionManager(HostDrawing drawing) { this.drawing = drawing; }

        public SelectionFilter GetSelectionFilter() => filter;
        public void ClearSelections(dsSelectionSetType_e setType) => sets.Remove(setType);

        /// <summary>The third argument (always true in the add-in) is not used. True when something was selected.</summary>
        public bool SelectByWindow(MathPoint corner1, MathPoint corner2, bool flag)
        {
            var window = new HostRect(((HostMathPoint)corner1).P, ((HostMathPoint)corner2).P);
            HostSheet sheet = drawing.Model.Active ? null : drawing.Sheets.FirstOrDefault(s => s.Active);
            HostEntity[] found = new HostSketchManager(drawing, sheet?.Name).Entities
                .Where(e => filter.Accepts(e) && drawing.Layers.Find(e.Layer) is HostLayer l && l.Shown && !l.Frozen
                    && e.Crosses(window, default(HostXyz), 0)).ToArray();
            sets[dsSelectionSetType_e.dsSelectionSetType_Current] = sets[dsSelectionSetType_e.dsSelectionSetType_Previous] = found;
            return found.Length > 0;
        }

        /// <summary>The set's entities; both results are null when it is empty.</summary>
        public object[] GetSelectedObjects(dsSelectionSetType_e setType, out object types)
        {
            Output(sets.TryGetValue(setType, out HostEntity[] set) ? set : new HostEntity[0], out types, out object entities);
            return (object[])entities;
        }

        internal static void Output(HostEntity[] found, out object types, out object entities)
        {
            types = found.Length == 0 ? null : found.Select(e => e.ObjectType).ToArray();
            entities = found.Length == 0 ? null : found.ToArray<object>();
        }
    }

    /// <summary>A named coordinate system: Origin and XAxisDirection in world coordinates (the axis is handed out as a unit vector).</summary>
    public class HostCustomCoordinateSystem : HostObject, CustomCoordinateSystem
    {
        [AlwaysWritten] public string Name { get; set; }
        [AlwaysWritten] public HostXyz Origin { get; set; }
        [AlwaysWritten] public HostXyz XAxisDirection { get; set; } = new HostXyz(1, 0, 0);
        public bool Active { get; set; }

        public void GetOrigin(out double x, out double y, out double z) { x = Origin.X; y = Origin.Y; z = Origin.Z; }

        public void GetXAxisDirection(out double x, out double y, out double z)
        {
            HostXyz u = XAxisDirection.Unit;
            x = u.X; y = u.Y; z = u.Z;
        }
    }

    /// <summary>The active system is the one with Active=true, else the world system.</summary>
    public class HostCustomCoordinateSystemManager : CustomCoordinateSystemManager
    {
        internal readonly List<HostCustomCoordinateSystem> Systems = new List<HostCustomCoordinateSystem>();

        public CustomCoordinateSystem GetActiveCustomCoordinateSystem() =>
            Systems.FirstOrDefault(s => s.Active) ?? new HostCustomCoordinateSystem { Name = "World" };
    }
}
