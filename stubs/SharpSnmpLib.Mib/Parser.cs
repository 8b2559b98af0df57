// Stand-in for Lextm.SharpSnmpLib.Mib (parser): reads the OBJECT IDENTIFIER and OBJECT-TYPE (and other macro) assignments of MIB modules.
using System;
using System.Collections.Generic;
using System.IO;

namespace Lextm.SharpSnmpLib.Mib
{
    public enum DefinitionType
    {
        Unknown,
        OidValueAssignment,
        Scalar,
        Table,
        Entry,
        Column
    }

    public class MibException : Exception
    {
        public MibException(string message) : base(message) { }
    }

    public interface IModule
    {
        string Name { get; }
    }

    /// <summary>One parsed module: its assignments as (name, parent name, arc, type).</summary>
    internal class Module : IModule
    {
        public string Name { get; set; }
        public readonly List<string[]> Entries = new List<string[]>();
    }

    public class Parser
    {
        private static readonly string[] sMacros = { "OBJECT-TYPE", "MODULE-IDENTITY", "OBJECT-IDENTITY", "NOTIFICATION-TYPE",
            "OBJECT-GROUP", "NOTIFICATION-GROUP", "MODULE-COMPLIANCE", "AGENT-CAPABILITIES" };

        public IEnumerable<IModule> ParseToModules(IEnumerable<string> files, out IEnumerable<MibException> errors)
        {
            List<IModule> modules = new List<IModule>();
            List<MibException> list = new List<MibException>();
            foreach (string file in files)
            {
                try
                {
                    List<Module> found = Parse(Tokenize(File.ReadAllText(file)));
                    if (found.Count == 0)
                        list.Add(new MibException(file + ": no module definition"));
                    modules.AddRange(found);
                }
                catch (Exception e)
                {
                    list.Add(new MibException(file + ": " + e.Message));
                }
            }
            errors = list;
            return modules;
        }

        private static List<string> Tokenize(string text)
        {
            List<string> tokens = new List<string>();
            int i = 0;
            while (i < text.Length)
            {
                char c = text[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '-' && i + 1 < text.Length && text[i + 1] == '-')
                {
                    // A comment ends at the end of the line or at the next "--".
                    int j = i + 2;
                    while (j < text.Length && text[j] != '\n' && !(text[j] == '-' && j + 1 < text.Length && text[j + 1] == '-')) j++;
                    i = j < text.Length && text[j] == '-' ? j + 2 : j;
                    continue;
                }
                if (c == '"')
                {
                    int end = text.IndexOf('"', i + 1);
                    if (end < 0) end = text.Length - 1;
                    tokens.Add(text.Substring(i, end - i + 1));
                    i = end + 1;
                    continue;
                }
                if (string.CompareOrdinal(text, i, "::=", 0, 3) == 0) { tokens.Add("::="); i += 3; continue; }
                if ("{}(),;|".IndexOf(c) >= 0) { tokens.Add(c.ToString()); i++; continue; }
                int start = i;
                while (i < text.Length && !char.IsWhiteSpace(text[i]) && "{}(),;|\"".IndexOf(text[i]) < 0
                    && string.CompareOrdinal(text, i, "::=", 0, 3) != 0 && string.CompareOrdinal(text, i, "--", 0, 2) != 0)
                    i++;
                tokens.Add(text.Substring(start, i - start));
            }
            return tokens;
        }

        private static List<Module> Parse(List<string> t)
        {
            List<Module> modules = new List<Module>();
            for (int k = 1; k < t.Count; k++)
            {
                if (t[k] != "DEFINITIONS")
                    continue;
                Module module = new Module { Name = t[k - 1] };
                modules.Add(module);
                int begin = t.IndexOf("BEGIN", k);
                if (begin < 0)
                    break;
                int depth = 0, j = begin;
                for (; j < t.Count; j++)
                {
                    if (t[j] == "BEGIN") depth++;
                    else if (t[j] == "END" && --depth == 0) break;
                    else if (depth == 1 && t[j] == "::=" && j + 1 < t.Count && t[j + 1] == "{")
                        ParseAssignment(module, t, begin, j);
                }
                k = j;
            }
            return modules;
        }

        // t[j] is "::=" followed by "{ parent [name(n) ...] n }".
        private static void ParseAssignment(Module module, List<string> t, int begin, int j)
        {
            string name = null;
            DefinitionType type = DefinitionType.Unknown;
            if (t[j - 1] == "IDENTIFIER" && t[j - 2] == "OBJECT")
            {
                name = t[j - 3];
                type = DefinitionType.OidValueAssignment;
            }
            else
            {
                for (int m = j - 1; m > begin && t[m] != "::="; m--)
                {
                    if (Array.IndexOf(sMacros, t[m]) < 0)
                        continue;
                    name = t[m - 1];
                    if (t[m] == "OBJECT-TYPE")
                    {
                        List<string> body = t.GetRange(m, j - m);
                        int syntax = body.IndexOf("SYNTAX");
                        if (syntax >= 0 && body[syntax + 1] == "SEQUENCE" && body[syntax + 2] == "OF")
                            type = DefinitionType.Table;
                        else if (body.Contains("INDEX") || body.Contains("AUGMENTS"))
                            type = DefinitionType.Entry;
                        else
                            type = DefinitionType.Scalar;
                    }
                    else if (t[m] == "MODULE-IDENTITY" || t[m] == "OBJECT-IDENTITY")
                    {
                        type = DefinitionType.OidValueAssignment;
                    }
                    break;
                }
            }
            int close = t.IndexOf("}", j);
            if (name == null || close < 0)
                return;
            // Components after the first: "name(n)" makes an intermediate node, the last number is this node's arc.
            string parent = t[j + 2];
            for (int p = j + 3; p < close - 1; p++)
            {
                if (t[p + 1] == "(" && p + 3 < close)
                {
                    module.Entries.Add(new string[] { t[p], parent, t[p + 2], DefinitionType.OidValueAssignment.ToString() });
                    parent = t[p];
                    p += 3;
                }
            }
            uint arc;
            if (uint.TryParse(t[close - 1], out arc))
                module.Entries.Add(new string[] { name, parent, t[close - 1], type.ToString() });
        }
    }
}
