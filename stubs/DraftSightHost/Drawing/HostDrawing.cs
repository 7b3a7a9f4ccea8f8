// Stand-in for the CAD host: a drawing and its text file (README, "Drawing files"): one `Type Key=Value ...` line per object.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DraftSight.Interop.dsAutomation;

namespace DraftSightHost
{
    public class HostDrawing
    {
        private static readonly Dictionary<string, Type> types = new[]
        {
            typeof(HostSheet), typeof(HostLayer), typeof(HostDimensionStyle), typeof(HostCustomCoordinateSystem),
            typeof(HostBlockDefinition), typeof(HostExternalReference), typeof(HostLine), typeof(HostPolyLine),
            typeof(HostCircle), typeof(HostCircleArc), typeof(HostPoint), typeof(HostNote), typeof(HostRotatedDimension),
            typeof(HostOrdinateDimension), typeof(HostHatch), typeof(HostTable), typeof(HostBlockInstance), typeof(HostAttributeDefinition),
        }.ToDictionary(t => t.Name.Substring("Host".Length), StringComparer.OrdinalIgnoreCase);

        internal readonly List<HostSheet> Sheets = new List<HostSheet>();
        internal readonly HostLayerManager Layers = new HostLayerManager();
        internal readonly HostDimensionStyleManager DimensionStyles = new HostDimensionStyleManager();
        internal readonly HostCustomCoordinateSystemManager CoordinateSystems = new HostCustomCoordinateSystemManager();
        internal readonly List<HostBlockDefinition> Blocks = new List<HostBlockDefinition>();
        internal readonly List<HostExternalReference> References = new List<HostExternalReference>();
        internal readonly List<HostEntity> Entities = new List<HostEntity>();

        public HostDrawing()
        {
            Model = new HostModel { Drawing = this };
            SelectionManager = new HostSelectionManager(this);
        }

        /// <summary>Raised when a change through the API alters the drawing (Model.SetCustomData).</summary>
        public event Action Changed;
        internal void OnChanged() => Changed?.Invoke();

        public HostModel Model { get; }
        public LayerManager LayerManager => Layers;
        public SelectionManager SelectionManager { get; }
        public DimensionStyleManager DimensionStyleManager => DimensionStyles;
        public CustomCoordinateSystemManager CustomCoordinateSystemManager => CoordinateSystems;

        /// <summary>Command option values by option name (the enum member's name), as text.</summary>
        public Dictionary<string, string> CommandOptions { get; } = new Dictionary<string, string>();

        public object[] GetSheets() => Sheets.ToArray<object>();
        public BlockDefinition GetBlockDefinition(string name) => FindBlock(name);
        public object GetBlockDefinitions() => Blocks.ToArray<object>();
        public object[] GetExternalReferences() => References.ToArray<object>();

        internal HostBlockDefinition FindBlock(string name) =>
            name == null ? null : Blocks.FirstOrDefault(b => string.Equals(b.Name, name, StringComparison.OrdinalIgnoreCase));

        /// <summary>Reads a drawing; a bad line throws a FormatException that names its line number.</summary>
        public static HostDrawing Parse(string text)
        {
            var d = new HostDrawing();
            bool modelRead = false;
            string[] lines = (text ?? "").Split('\n');
            for (int n = 1; n <= lines.Length; n++)
            {
                HostRecord r = HostFormat.ReadLine(lines[n - 1], n);
                if (r == null) continue;
                if (string.Equals(r.Type, "Model", StringComparison.OrdinalIgnoreCase))
                {
                    if (modelRead) throw r.Error("a second Model line");
                    modelRead = true;
                    HostFormat.Read(d.Model, r);
                }
                else if (string.Equals(r.Type, "CommandOption", StringComparison.OrdinalIgnoreCase))
                {
                    string name = r.Take("Name"), value = r.Take("Value");
                    if (string.IsNullOrEmpty(name) || value == null || r.Fields.Count > 0) throw r.Error("CommandOption takes Name= and Value=");
                    if (d.CommandOptions.ContainsKey(name)) throw r.Error($"command option {name} is given twice");
                    d.CommandOptions[name] = value;
                }
                else if (types.TryGetValue(r.Type, out Type type))
                {
                    var o = (HostObject)Activator.CreateInstance(type);
                    o.Drawing = d;
                    HostFormat.Read(o, r);
                    d.Add(o, r);
                }
                else throw r.Error($"unknown line type {r.Type}");
            }
            d.Complete();
            return d;
        }

        /// <summary>Takes another drawing's content (an edit of the text) into this drawing, whose model and managers stay.</summary>
        internal void TakeOver(HostDrawing other)
        {
            void Move<T>(List<T> to, List<T> from) where T : HostObject
            {
                to.Clear();
                to.AddRange(from);
                to.ForEach(o => o.Drawing = this);
            }
            Move(Sheets, other.Sheets);
            Move(Layers.Layers, other.Layers.Layers);
            Move(DimensionStyles.Styles, other.DimensionStyles.Styles);
            Move(CoordinateSystems.Systems, other.CoordinateSystems.Systems);
            Move(Blocks, other.Blocks);
            Move(References, other.References);
            Move(Entities, other.Entities);
            CommandOptions.Clear();
            foreach (var c in other.CommandOptions) CommandOptions[c.Key] = c.Value;
            Model.Active = other.Model.Active;
            Model.AppData.Clear();
            Model.AppData.AddRange(other.Model.AppData);
        }

        private void Add(HostObject o, HostRecord r)
        {
            switch (o)
            {
                case HostSheet s: AddNamed(Sheets, s, x => x.Name, r); break;
                case HostLayer l: AddNamed(Layers.Layers, l, x => x.Name, r); break;
                case HostDimensionStyle s: AddNamed(DimensionStyles.Styles, s, x => x.Name, r); break;
                case HostCustomCoordinateSystem c: AddNamed(CoordinateSystems.Systems, c, x => x.Name, r); break;
                case HostBlockDefinition b: AddNamed(Blocks, b, x => x.Name, r); break;
                case HostExternalReference x: AddNamed(References, x, y => y.Name, r); break;
                case HostAttributeDefinition a when string.IsNullOrEmpty(a.Name): throw r.Error("AttributeDefinition needs a Name");
                case HostEntity e: Entities.Add(e); break;
            }
        }

        private static void AddNamed<T>(List<T> list, T item, Func<T, string> name, HostRecord r)
        {
            if (string.IsNullOrEmpty(name(item))) throw r.Error($"{r.Type} needs a Name");
            if (list.Any(i => string.Equals(name(i), name(item), StringComparison.OrdinalIgnoreCase)))
                throw r.Error($"{r.Type} {name(item)} is given twice");
            list.Add(item);
        }

        /// <summary>
        /// Adds what every drawing has (layer 0, a dimension style, the blocks of external references)
        /// and checks that what the entities refer to is there.
        /// </summary>
        private void Complete()
        {
            if (Layers.Find("0") == null) Layers.Layers.Insert(0, new HostLayer { Name = "0", Drawing = this });
            if (DimensionStyles.Styles.Count == 0) DimensionStyles.Styles.Add(new HostDimensionStyle { Name = "Standard", Drawing = this });
            foreach (HostExternalReference x in References.Where(x => FindBlock(x.Name) == null))
                Blocks.Add(new HostBlockDefinition { Name = x.Name, Drawing = this, Implicit = true });
            for (int i = 0; i < Entities.Count; i++)
            {
                HostEntity e = Entities[i];
                e.Index = i;
                Func<string, FormatException> error = m => new FormatException($"line {e.LineNumber}: {m}");
                if (Layers.Find(e.Layer) == null) throw error($"no layer {e.Layer}");
                if (e.Sheet != null && e.Block != null) throw error("an entity is in a sheet or in a block, not both");
                if (e.Sheet != null && !Sheets.Any(s => string.Equals(s.Name, e.Sheet, StringComparison.OrdinalIgnoreCase)))
                    throw error($"no sheet {e.Sheet}");
                if (e.Block != null && FindBlock(e.Block) == null) throw error($"no block definition {e.Block}");
                if (e is HostBlockInstance bi && FindBlock(bi.Definition) == null)
                    throw error(bi.Definition == null ? "a BlockInstance needs a Definition" : $"no block definition {bi.Definition}");
                if (e is HostDimension dim && dim.Style != null && DimensionStyles.Find(dim.Style) == null)
                    throw error($"no dimension style {dim.Style}");
            }
        }

        /// <summary>
        /// Writes the drawing as Parse reads it: model, sheets, layers, dimension styles, coordinate
        /// systems, command options, references, blocks, then the entities in drawing order.
        /// </summary>
        public string ToText()
        {
            var sb = new StringBuilder();
            IEnumerable<HostObject> objects = new HostObject[] { Model }.Concat(Sheets).Concat(Layers.Layers)
                .Concat(DimensionStyles.Styles).Concat(CoordinateSystems.Systems);
            foreach (HostObject o in objects) sb.Append(HostFormat.Write(o)).Append('\n');
            foreach (var c in CommandOptions)
            {
                var fields = new[] { new KeyValuePair<string, string>("Name", c.Key), new KeyValuePair<string, string>("Value", c.Value) };
                sb.Append(HostFormat.WriteLine("CommandOption", fields)).Append('\n');
            }
            foreach (HostObject o in References.Cast<HostObject>().Concat(Blocks.Where(b => !b.Implicit)).Concat(Entities))
                sb.Append(HostFormat.Write(o)).Append('\n');
            return sb.ToString();
        }
    }
}
