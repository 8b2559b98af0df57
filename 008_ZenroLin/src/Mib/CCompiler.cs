/*
 * Compiles MIB files and translates numeric OIDs to names with the SharpSnmpLib MIB classes. Init
 * collects *.mib paths from a folder, CompileAll parses them and has the Assembler write the
 * compiled modules to the modules folder, and RefreshRepository then loads an object registry from
 * that folder. GetName, MibRoot_O and LoadedModules_O all read that registry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Lextm.SharpSnmpLib.Mib;

namespace ZenroLin.Mib
{
    public class CCompiler
    {
        private Assembler mAssembler_O;

        /// <summary>
        /// Each Init call appends and nothing removes entries, so calling Init twice on one folder
        /// lists its files twice.
        /// </summary>
        private readonly IList<string> mFiles_O = new List<string>();

        private Parser mParser_O = new Parser();

        private ObjectRegistryBase mRepository_O;

        public CCompiler(string _ModulesDirectory_s)
        {
            mAssembler_O = new Assembler(_ModulesDirectory_s);
        }

        public void Init(string _MibsDirectory_s)
        {
            string[] fileList = Directory.GetFiles(_MibsDirectory_s, "*.mib");
            foreach (string file in fileList)
            {
                mFiles_O.Add(file);
            }
        }

        public void CompileAll()
        {
            try
            {
                IEnumerable<MibException> exceptions;
                // Errors collected in exceptions are ignored, and any exception thrown here is
                // discarded, so a failed compile is not reported to the caller.
                IEnumerable<IModule> modules = mParser_O.ParseToModules(mFiles_O, out exceptions);

                mAssembler_O.Assemble(modules);
            }
            catch (Exception )
            {
            }
        }

        //
        // This method must be called any time a module is compiled.
        //
        public void RefreshRepository()
        {
            try
            {
                mRepository_O = new ReloadableObjectRegistry(mAssembler_O.Folder);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Needs a registry loaded by RefreshRepository. Example: "1.3.6" becomes {1, 3, 6}; a
        /// translation "MOD::obj" returns "obj", and one without "::" is returned whole. An empty
        /// or non-numeric item, as from a leading dot, makes uint.Parse throw.
        /// </summary>
        public string GetName(string _pOID_s)
        {
            string[] items = _pOID_s.Split('.');
            uint[] numbers = new uint[items.Length];

            uint i = 0;
            foreach (string item in items)
            {
                numbers[i++] = uint.Parse(item);
            }

            string name = mRepository_O.Translate(numbers);
            string[] parts = name.Split(new string[]{"::"}, StringSplitOptions.None);
            if (parts.Length > 1)
            {
                return parts[1];
            }
            else
            {
                return name;
            }
        }

        public IDefinition MibRoot_O
        {
            get
            {
                // must refresh repository first!
                return mRepository_O.Tree.Root;
            }
        }

        public List<string> LoadedModules_O
        {
            get
            {
                // must refresh repository first!
                return new List<string>(mRepository_O.Tree.LoadedModules);
            }
        }
    }
}
