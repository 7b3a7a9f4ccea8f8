// Stand-in for the CAD host: custom data (a list of strings per application name) and the entity helper that reads it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DraftSight.Interop.dsAutomation;

namespace DraftSightHost
{
    /// <summary>
    /// One application's strings on an object. The API hands out copies: changes reach the drawing
    /// only through Model.SetCustomData. In the file: CustomData=App:str1|str2, where \| is a | inside
    /// a string and \\ a \ that comes before | or \.
    /// </summary>
    public class HostCustomData : CustomData
    {
        private readonly List<string> items = new List<string>();

        public HostCustomData(string applicationName) { ApplicationName = applicationName ?? ""; }

        public string ApplicationName { get; }

        public void Empty() => items.Clear();
        public int GetDataCount() => items.Count;
        public void GetDataType(int index, out dsCustomDataType_e type) => type = dsCustomDataType_e.dsCustomDataType_String;
        public void GetStringData(int index, out string data) => data = index >= 0 && index < items.Count ? items[index] : "";
        public void InsertStringData(int index, int code, string data) => items.Insert(Math.Max(0, Math.Min(index, items.Count)), data ?? "");

        internal HostCustomData Copy(string applicationName)
        {
            var copy = new HostCustomData(applicationName);
            copy.items.AddRange(items);
            return copy;
        }

        internal static HostCustomData Parse(string text)
        {
            int colon = text.IndexOf(':');
            if (colon <= 0) throw new FormatException("CustomData must be App:str1|str2|...");
            var data = new HostCustomData(text.Substring(0, colon));
            var sb = new StringBuilder();
            for (int i = colon + 1; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '\\' && i + 1 < text.Length && (text[i + 1] == '|' || text[i + 1] == '\\')) sb.Append(text[++i]);
                else if (c == '|') { data.items.Add(sb.ToString()); sb.Clear(); }
                else sb.Append(c);
            }
            data.items.Add(sb.ToString());
            return data;
        }

        public override string ToString() => ApplicationName + ":" + string.Join("|", items.Select((s, i) => Escape(s, i < items.Count - 1)));

        // A backslash is doubled only where the reader would otherwise take it for an escape.
        private static string Escape(string s, bool separatorFollows)
        {
            var sb = new StringBuilder();
            for (int j = 0; j < s.Length; j++)
            {
                char next = j + 1 < s.Length ? s[j + 1] : separatorFollows ? '|' : '\0';
                sb.Append(s[j] == '|' ? "\\|" : s[j] == '\\' && (next == '|' || next == '\\') ? "\\\\" : s[j].ToString());
            }
            return sb.ToString();
        }
    }

    /// <summary>Reads the custom data of any drawing object (entity, sheet, block instance...); never null.</summary>
    public class HostEntityHelper : EntityHelper
    {
        public HostEntityHelper() { }

        public CustomData GetCustomData(object entity, string applicationName) =>
            entity is HostObject o ? o.GetData(applicationName) : new HostCustomData(applicationName);
    }
}
