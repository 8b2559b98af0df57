// Stand-in for Lextm.SharpSnmpLib.Mib (assembler and registry): stores parsed modules in a folder and builds the OID tree from them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Lextm.SharpSnmpLib.Mib
{
    public interface IDefinition
    {
        IEnumerable<IDefinition> Children { get; }
        IDefinition ParentDefinition { get; }
        string ModuleName { get; }
        DefinitionType Type { get; }
        string Name { get; }
        uint Value { get; }
        uint[] GetNumericalForm();
    }

    internal class Definition : IDefinition
    {
        public readonly List<IDefinition> ChildList = new List<IDefinition>();
        public IEnumerable<IDefinition> Children { get { return ChildList; } }
        public IDefinition ParentDefinition { get; set; }
        public string ModuleName { get; set; }
        public DefinitionType Type { get; set; }
        public string Name { get; set; }
        public uint Value { get; set; }

        public uint[] GetNumericalForm()
        {
            List<uint> arcs = new List<uint>();
            for (IDefinition d = this; d.ParentDefinition != null; d = d.ParentDefinition)
                arcs.Insert(0, d.Value);
            return arcs.ToArray();
        }
    }

    /// <summary>Writes each module to Folder/&lt;name&gt;.module, one "name parent arc type" line per assignment.</summary>
    public class Assembler
    {
        public Assembler(string folder)
        {
            Folder = folder;
            Directory.CreateDirectory(folder);
        }

        public string Folder { get; private set; }

        public void Assemble(IEnumerable<IModule> modules)
        {
            foreach (Module module in modules.OfType<Module>())
                File.WriteAllLines(Path.Combine(Folder, module.Name + ".module"), module.Entries.Select(e => string.Join("\t", e)));
        }
    }

    public class ObjectTree
    {
        // The SNMPv2-SMI nodes every module imports.
        private static readonly string[] sBuiltIn = { "ccitt\t\t0", "iso\t\t1", "joint-iso-ccitt\t\t2", "org\tiso\t3", "dod\torg\t6",
            "internet\tdod\t1", "directory\tinternet\t1", "mgmt\tinternet\t2", "mib-2\tmgmt\t1", "transmission\tmib-2\t10",
            "experimental\tinternet\t3", "private\tinternet\t4", "enterprises\tprivate\t1", "security\tinternet\t5",
            "snmpV2\tinternet\t6", "snmpDomains\tsnmpV2\t1", "snmpProxys\tsnmpV2\t2", "snmpModules\tsnmpV2\t3" };

        private readonly Dictionary<string, Definition> mNames = new Dictionary<string, Definition>();
        private readonly List<string> mModules = new List<string>();

        internal ObjectTree(string folder)
        {
            Definition root = new Definition { Name = "", ModuleName = "", Type = DefinitionType.Unknown };
            Root = root;
            mNames[""] = root;
            List<KeyValuePair<string, string[]>> pending = sBuiltIn.Select(l => new KeyValuePair<string, string[]>("SNMPv2-SMI",
                (l + "\tOidValueAssignment").Split('\t'))).ToList();
            foreach (string file in Directory.GetFiles(folder, "*.module"))
            {
                string module = Path.GetFileNameWithoutExtension(file);
                mModules.Add(module);
                pending.AddRange(File.ReadAllLines(file).Select(l => new KeyValuePair<string, string[]>(module, l.Split('\t'))));
            }
            // Parents may come from modules read later: attach until nothing more can be attached.
            bool progress = true;
            while (progress)
            {
                progress = false;
                foreach (KeyValuePair<string, string[]> entry in pending.ToArray())
                {
                    Definition parent;
                    if (!mNames.TryGetValue(entry.Value[1], out parent))
                        continue;
                    pending.Remove(entry);
                    progress = true;
                    if (mNames.ContainsKey(entry.Value[0]))
                        continue;
                    DefinitionType type = (DefinitionType)Enum.Parse(typeof(DefinitionType), entry.Value[3]);
                    if (type == DefinitionType.Scalar && parent.Type == DefinitionType.Entry)
                        type = DefinitionType.Column;
                    Definition d = new Definition { Name = entry.Value[0], ParentDefinition = parent, Value = uint.Parse(entry.Value[2]),
                        ModuleName = entry.Key, Type = type };
                    parent.ChildList.Add(d);
                    mNames[d.Name] = d;
                }
            }
        }

        public IDefinition Root { get; private set; }

        public IEnumerable<string> LoadedModules { get { return mModules; } }
    }

    public abstract class ObjectRegistryBase
    {
        public ObjectTree Tree { get; protected set; }

        /// <summary>"MODULE::name" of the deepest known node, followed by the remaining arcs ("SNMPv2-MIB::sysDescr.0").</summary>
        public string Translate(uint[] numerical)
        {
            IDefinition d = Tree.Root;
            int i = 0;
            for (; i < numerical.Length; i++)
            {
                IDefinition child = d.Children.FirstOrDefault(c => c.Value == numerical[i]);
                if (child == null)
                    break;
                d = child;
            }
            string rest = string.Join(".", numerical.Skip(i));
            if (i == 0)
                return rest;
            return new SearchResult(d).AlternativeText + (rest.Length > 0 ? "." + rest : "");
        }
    }

    public class ReloadableObjectRegistry : ObjectRegistryBase
    {
        public ReloadableObjectRegistry(string folder)
        {
            Tree = new ObjectTree(folder);
        }
    }

    public class SearchResult
    {
        private readonly IDefinition mDefinition;

        public SearchResult(IDefinition definition)
        {
            mDefinition = definition;
        }

        public string AlternativeText { get { return mDefinition.ModuleName + "::" + mDefinition.Name; } }
    }
}
