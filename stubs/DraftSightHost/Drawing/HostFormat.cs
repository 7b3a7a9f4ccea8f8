// Stand-in for the CAD host: the drawing text format's reader and writer (one `Type Key=Value ...` line per object).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using DraftSight.Interop.dsAutomation;

namespace DraftSightHost
{
    /// <summary>One line of a drawing file: its type and its Key=Value pairs in file order (a key may repeat).</summary>
    internal sealed class HostRecord
    {
        public string Type;
        public int LineNumber;
        public readonly List<KeyValuePair<string, string>> Fields = new List<KeyValuePair<string, string>>();

        public string Take(string key)
        {
            int i = Fields.FindIndex(f => string.Equals(f.Key, key, StringComparison.OrdinalIgnoreCase));
            if (i < 0) return null;
            string value = Fields[i].Value;
            Fields.RemoveAt(i);
            return value;
        }

        public FormatException Error(string message) => new FormatException($"line {LineNumber}: {message}");
    }

    /// <summary>A point or vector: x,y,z in the file (z may be left out when reading).</summary>
    public struct HostXyz
    {
        public readonly double X, Y, Z;
        public HostXyz(double x, double y, double z) { X = x; Y = y; Z = z; }

        public static HostXyz operator +(HostXyz a, HostXyz b) => new HostXyz(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static HostXyz operator -(HostXyz a, HostXyz b) => new HostXyz(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static HostXyz operator *(HostXyz a, double k) => new HostXyz(a.X * k, a.Y * k, a.Z * k);
        public double Dot(HostXyz b) => X * b.X + Y * b.Y + Z * b.Z;
        public double Length => Math.Sqrt(Dot(this));
        public HostXyz Unit => Length == 0 ? this : this * (1 / Length);

        public static HostXyz Parse(string text)
        {
            double[] v = text.Split(',').Select(HostFormat.ParseDouble).ToArray();
            if (v.Length != 2 && v.Length != 3) throw new FormatException($"'{text}' is not a point x,y or x,y,z");
            return new HostXyz(v[0], v[1], v.Length == 3 ? v[2] : 0);
        }

        public override string ToString() => $"{HostFormat.Write(X)},{HostFormat.Write(Y)},{HostFormat.Write(Z)}";
    }

    /// <summary>Marks a key that is written even when it holds its default value (names, geometry).</summary>
    [AttributeUsage(AttributeTargets.Property)]
    internal sealed class AlwaysWrittenAttribute : Attribute { }

    internal static class HostFormat
    {
        /// <summary>Splits a line into its type and Key=Value pairs; null for a blank line or a # comment.</summary>
        public static HostRecord ReadLine(string line, int number)
        {
            string text = line.Trim();
            if (text.Length == 0 || text[0] == '#') return null;
            var record = new HostRecord { LineNumber = number };
            int i = 0;
            record.Type = Word(text, ref i);
            while (true)
            {
                while (i < text.Length && char.IsWhiteSpace(text[i])) i++;
                if (i == text.Length) return record;
                int eq = text.IndexOf('=', i);
                string key = eq < 0 ? "" : text.Substring(i, eq - i);
                if (key.Length == 0 || key.Any(char.IsWhiteSpace) || key.Contains('"'))
                    throw record.Error($"expected Key=Value at '{Word(text, ref i)}'");
                i = eq + 1;
                string value = i < text.Length && text[i] == '"' ? Quoted(text, ref i, record) : Word(text, ref i);
                record.Fields.Add(new KeyValuePair<string, string>(key, value));
            }
        }

        private static string Word(string text, ref int i)
        {
            int start = i;
            while (i < text.Length && !char.IsWhiteSpace(text[i])) i++;
            return text.Substring(start, i - start);
        }

        private static string Quoted(string text, ref int i, HostRecord record)
        {
            var sb = new StringBuilder();
            for (i++; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '"') { i++; return sb.ToString(); }
                if (c == '\\' && i + 1 < text.Length)
                {
                    char n = text[++i];
                    switch (n)
                    {
                        case 'n': sb.Append('\n'); break;
                        case 'r': sb.Append('\r'); break;
                        case 't': sb.Append('\t'); break;
                        case '"': case '\\': sb.Append(n); break;
                        default: sb.Append('\\').Append(n); break;   // any other backslash stays as written (paths)
                    }
                }
                else sb.Append(c);
            }
            throw record.Error("a quoted value has no closing quote");
        }

        public static string WriteLine(string type, IEnumerable<KeyValuePair<string, string>> fields)
        {
            var sb = new StringBuilder(type);
            foreach (var f in fields) sb.Append(' ').Append(f.Key).Append('=').Append(Quote(f.Value));
            return sb.ToString();
        }

        public static string Quote(string value)
        {
            if (value.Length > 0 && !value.Any(c => char.IsWhiteSpace(c) || c == '"')) return value;
            var sb = new StringBuilder("\"");
            foreach (char c in value)
                sb.Append(c == '"' ? "\\\"" : c == '\\' ? "\\\\" : c == '\n' ? "\\n" : c == '\r' ? "\\r" : c == '\t' ? "\\t" : c.ToString());
            return sb.Append('"').ToString();
        }

        public static double ParseDouble(string text) => double.Parse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
        public static string Write(double value) => value.ToString("R", CultureInfo.InvariantCulture);

        public static bool IsValueType(Type t) =>
            t == typeof(string) || t == typeof(double) || t == typeof(int) || t == typeof(bool) || t.IsEnum
            || t == typeof(Color) || t == typeof(HostXyz) || t == typeof(HostXyz[]);

        /// <summary>Reads a value of the given type: enums by member name (or their number), colours by name or index.</summary>
        public static object Parse(Type t, string text)
        {
            if (t == typeof(string)) return text;
            if (t == typeof(double)) return ParseDouble(text);
            if (t == typeof(int)) return int.Parse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
            if (t == typeof(bool)) return bool.Parse(text.Trim());
            if (t == typeof(Color)) return HostColor.Parse(text);
            if (t == typeof(HostXyz)) return HostXyz.Parse(text);
            if (t == typeof(HostXyz[])) return text.Length == 0 ? new HostXyz[0] : text.Split(';').Select(HostXyz.Parse).ToArray();
            if (t.IsEnum)
            {
                string s = text.Trim();
                if (Enum.GetNames(t).Contains(s)) return Enum.Parse(t, s);
                if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int n)) return Enum.ToObject(t, n);
                throw new FormatException($"'{text}' is no member of {t.Name}");
            }
            throw new NotSupportedException(t.Name);
        }

        public static string Write(object value)
        {
            switch (value)
            {
                case null: return "";
                case double d: return Write(d);
                case bool b: return b ? "true" : "false";
                case int n: return n.ToString(CultureInfo.InvariantCulture);
                case HostXyz[] points: return string.Join(";", points.Select(p => $"{Write(p.X)},{Write(p.Y)}"));
                case Enum e: return Enum.IsDefined(e.GetType(), e) ? e.ToString() : Convert.ToInt32(e).ToString(CultureInfo.InvariantCulture);
                default: return value.ToString();
            }
        }

        /// <summary>A value's default when the drawing gives none: 0, "" or false; ByBlock for colours; an enum's 0 member, else its first.</summary>
        public static object DefaultOf(Type t)
        {
            if (t == typeof(string)) return "";
            if (t == typeof(Color)) return HostColor.ByBlock;
            if (t == typeof(HostXyz[])) return new HostXyz[0];
            if (t.IsEnum)
            {
                Array values = Enum.GetValues(t);
                return Enum.IsDefined(t, 0) || values.Length == 0 ? Enum.ToObject(t, 0) : values.GetValue(0);
            }
            return Activator.CreateInstance(t);
        }

        // ---- Objects: their keys are their public settable properties of a value type, named as in the file.

        private static readonly Dictionary<Type, PropertyInfo[]> keyCache = new Dictionary<Type, PropertyInfo[]>();
        private static readonly Dictionary<Type, HostObject> defaults = new Dictionary<Type, HostObject>();

        public static PropertyInfo[] Keys(Type t)
        {
            lock (keyCache)
            {
                if (!keyCache.TryGetValue(t, out PropertyInfo[] keys))
                {
                    keys = t.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                        .Where(p => p.GetSetMethod() != null && p.GetIndexParameters().Length == 0 && IsValueType(p.PropertyType))
                        .OrderBy(p => Depth(p.DeclaringType)).ThenBy(p => p.MetadataToken).ToArray();
                    keyCache[t] = keys;
                    defaults[t] = (HostObject)Activator.CreateInstance(t);
                }
                return keys;
            }
        }

        private static int Depth(Type t) => t == null ? 0 : 1 + Depth(t.BaseType);

        public static void Read(HostObject target, HostRecord record)
        {
            target.LineNumber = record.LineNumber;
            PropertyInfo[] keys = Keys(target.GetType());
            foreach (var f in record.Fields)
            {
                try
                {
                    if (target.ReadSpecial(f.Key, f.Value)) continue;
                    PropertyInfo p = keys.FirstOrDefault(k => string.Equals(k.Name, f.Key, StringComparison.OrdinalIgnoreCase));
                    if (p == null) throw new FormatException($"{record.Type} has no key {f.Key}");
                    p.SetValue(target, Parse(p.PropertyType, f.Value));
                }
                catch (Exception e) when (e is FormatException || e is OverflowException)
                {
                    throw record.Error($"{f.Key}={f.Value}: {e.Message}");
                }
            }
        }

        /// <summary>
        /// The line for an object: its type, then each key that is marked AlwaysWritten or whose value
        /// differs from a new object's, then its special keys (custom data, dimension options...).
        /// </summary>
        public static string Write(HostObject source)
        {
            PropertyInfo[] keys = Keys(source.GetType());
            HostObject fresh = defaults[source.GetType()];
            var fields = new List<KeyValuePair<string, string>>();
            foreach (PropertyInfo p in keys)
            {
                string value = Write(p.GetValue(source));
                if (p.IsDefined(typeof(AlwaysWrittenAttribute), true) || value != Write(p.GetValue(fresh)))
                    fields.Add(new KeyValuePair<string, string>(p.Name, value));
            }
            fields.AddRange(source.WriteSpecial());
            return WriteLine(source.RecordType, fields);
        }
    }

    /// <summary>What every object of a drawing has: its drawing, its line, and custom data per application name.</summary>
    public abstract class HostObject
    {
        internal HostDrawing Drawing;
        internal int LineNumber;
        internal readonly List<HostCustomData> AppData = new List<HostCustomData>();

        internal string RecordType => GetType().Name.Substring("Host".Length);

        internal HostCustomData GetData(string applicationName) =>
            (AppData.FirstOrDefault(d => string.Equals(d.ApplicationName, applicationName, StringComparison.OrdinalIgnoreCase))
             ?? new HostCustomData(applicationName)).Copy(applicationName);

        internal void SetData(string applicationName, CustomData data)
        {
            AppData.RemoveAll(d => string.Equals(d.ApplicationName, applicationName, StringComparison.OrdinalIgnoreCase));
            var copy = new HostCustomData(applicationName);
            for (int i = 0; i < (data?.GetDataCount() ?? 0); i++)
            {
                data.GetStringData(i, out string s);
                copy.InsertStringData(i, 1000, s);
            }
            AppData.Add(copy);
        }

        internal virtual bool ReadSpecial(string key, string value)
        {
            if (!string.Equals(key, "CustomData", StringComparison.OrdinalIgnoreCase)) return false;
            var data = HostCustomData.Parse(value);
            if (AppData.Any(d => string.Equals(d.ApplicationName, data.ApplicationName, StringComparison.OrdinalIgnoreCase)))
                throw new FormatException($"CustomData for {data.ApplicationName} is given twice");
            AppData.Add(data);
            return true;
        }

        internal virtual IEnumerable<KeyValuePair<string, string>> WriteSpecial() =>
            AppData.Where(d => d.GetDataCount() > 0).Select(d => new KeyValuePair<string, string>("CustomData", d.ToString()));
    }
}
