// Stand-in for the CAD host: block definitions and their attribute definitions, block instances and external references.
using System;
using System.Collections.Generic;
using System.Linq;
using DraftSight.Interop.dsAutomation;

namespace DraftSightHost
{
    /// <summary>A named block; its entities are the drawing's entities with Block=its name, its base point is the origin.</summary>
    public class HostBlockDefinition : HostObject, BlockDefinition
    {
        /// <summary>Made for an external reference that has no BlockDefinition line; not written back.</summary>
        internal bool Implicit;

        [AlwaysWritten] public string Name { get; set; }

        public string GetName() => Name;
        internal IEnumerable<HostEntity> Entities => Drawing.Entities.Where(e => Named(e.Block));
        private bool Named(string name) => string.Equals(name, Name, StringComparison.OrdinalIgnoreCase);

        public void GetEntities(out object entityTypes, out object entities) => HostSelectionManager.Output(Entities.ToArray(), out entityTypes, out entities);

        /// <summary>Null when the block has none (as for an instance without attributes).</summary>
        public object[] GetAttributeDefinitions()
        {
            object[] definitions = Entities.OfType<HostAttributeDefinition>().ToArray<object>();
            return definitions.Length > 0 ? definitions : null;
        }

        /// <summary>Every instance of this block in the drawing (model, sheets and other blocks); empty, not null, when there is none.</summary>
        public object[] GetBlockInstances() => Drawing.Entities.OfType<HostBlockInstance>().Where(i => Named(i.Definition)).ToArray<object>();
    }

    public class HostAttributeDefinition : HostEntity, AttributeDefinition
    {
        [AlwaysWritten] public string Name { get; set; }
        [AlwaysWritten] public string Value { get; set; } = "";

        internal override dsObjectType_e ObjectType => dsObjectType_e.dsAttributeDefinitionType;
    }

    public class HostAttributeInstance : AttributeInstance
    {
        private readonly string name;
        internal HostAttributeInstance(string name, string value) { this.name = name; Value = value; }

        public string GetName() => name;
        public string Value { get; }
    }

    /// <summary>
    /// An insertion of the block named by Definition at Position. Its attribute values are repeated
    /// Attribute=Name:Value keys (none are taken over from the definition's defaults).
    /// </summary>
    public class HostBlockInstance : HostEntity, BlockInstance
    {
        internal readonly List<HostAttributeInstance> Attributes = new List<HostAttributeInstance>();

        [AlwaysWritten] public string Definition { get; set; }
        [AlwaysWritten] public HostXyz Position { get; set; }

        internal override dsObjectType_e ObjectType => dsObjectType_e.dsBlockInstanceType;
        public void GetPosition(out double x, out double y, out double z) { x = Position.X; y = Position.Y; z = Position.Z; }
        public object[] GetAttributeInstances() => Attributes.Count == 0 ? null : Attributes.ToArray<object>();

        /// <summary>Crosses the window if its insertion point lies in it, or an entity of its block moved to the insertion point crosses it.</summary>
        internal override bool Crosses(HostRect window, HostXyz offset, int depth) =>
            window.Contains(Position + offset)
            || depth < 16 && (Drawing.FindBlock(Definition)?.Entities.Any(e => e.Crosses(window, Position + offset, depth + 1)) ?? false);

        internal override bool ReadSpecial(string key, string value)
        {
            if (!string.Equals(key, "Attribute", StringComparison.OrdinalIgnoreCase)) return base.ReadSpecial(key, value);
            int colon = value.IndexOf(':');
            if (colon <= 0) throw new FormatException("Attribute must be Name:Value");
            Attributes.Add(new HostAttributeInstance(value.Substring(0, colon), value.Substring(colon + 1)));
            return true;
        }

        internal override IEnumerable<KeyValuePair<string, string>> WriteSpecial() =>
            Attributes.Select(a => new KeyValuePair<string, string>("Attribute", a.GetName() + ":" + a.Value)).Concat(base.WriteSpecial());
    }

    /// <summary>An external reference; its block definition is the one of the same name, its insertions are BlockInstances of that name.</summary>
    public class HostExternalReference : HostObject, ExternalReference
    {
        [AlwaysWritten] public string Name { get; set; }
        [AlwaysWritten] public string PathName { get; set; } = "";
        [AlwaysWritten] public dsExternalReferenceType_e ReferenceType { get; set; } = dsExternalReferenceType_e.dsExternalReferenceType_Attachment;

        public object GetBlockDefinition() => Drawing.FindBlock(Name);
    }
}
