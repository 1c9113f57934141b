// Build step: retargets System.Data.SQLite.EF6 1.0.115.5 at System.Data.SQLite 2.0.4 (see README).
// usage: mono PatchEf6.exe <EF6 dll> <System.Data.SQLite dll> <patched EF6 dll>
using System;
using System.Linq;
using Mono.Cecil;
using Mono.Cecil.Cil;

class PatchEf6
{
    /// <summary>
    /// Reads the EF6 assembly from args[0] and the SQLite assembly from args[1], then writes the
    /// result to args[2]. It returns 1 without writing anything when nothing matched.
    /// </summary>
    static int Main(string[] args)
    {
        var sqlite = ModuleDefinition.ReadModule(args[1]);
        var resolver = new DefaultAssemblyResolver();
        // Searching the SQLite assembly's folder lets Cecil resolve the EF6 module's references
        // while importing and writing.
        resolver.AddSearchDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(args[1])));
        var module = ModuleDefinition.ReadModule(args[0], new ReaderParameters { AssemblyResolver = resolver });
        // Single throws unless there is exactly one System.Data.SQLite reference. Copying the
        // version read from args[1] makes the rewritten reference bind to that assembly.
        module.AssemblyReferences.Single(r => r.Name == "System.Data.SQLite").Version = sqlite.Assembly.Name.Version;

        // 2.0.4 added a fourth parameter (bool strict) to SQLiteConnection.ParseConnectionString
        var parse = sqlite.Types.Single(t => t.FullName == "System.Data.SQLite.SQLiteConnection").Methods
            .Single(m => m.Name == "ParseConnectionString" && m.Parameters.Count == 4 && m.Parameters[0].ParameterType.FullName == "System.String");
        int patched = 0;
        foreach (var method in module.GetTypes().SelectMany(t => t.Methods).Where(m => m.HasBody))
        {
            var il = method.Body.GetILProcessor();
            // ToList takes a snapshot, because InsertBefore adds to the collection being walked.
            foreach (var ins in method.Body.Instructions.ToList())
            {
                var called = ins.Operand as MethodReference;
                // Matches only a plain call, not callvirt, to any three-parameter
                // ParseConnectionString, whatever its declaring type.
                if (ins.OpCode == OpCodes.Call && called != null && called.Name == "ParseConnectionString" && called.Parameters.Count == 3)
                {
                    // Pushing 0 just before the call puts false on top of the stack, after the
                    // three existing arguments.
                    il.InsertBefore(ins, il.Create(OpCodes.Ldc_I4_0));
                    ins.Operand = module.ImportReference(parse);
                    patched++;
                }
                // last_rows_affected() exists only in the SQLite.Interop build; stock SQLite's changes() means the same
                var text = ins.Operand as string;
                if (ins.OpCode == OpCodes.Ldstr && text != null && text.Contains("last_rows_affected()"))
                {
                    ins.Operand = text.Replace("last_rows_affected()", "changes()");
                    // Counts once per string, however many occurrences Replace changed.
                    patched++;
                }
            }
        }
        if (patched == 0)
        {
            Console.Error.WriteLine("PatchEf6: nothing to patch");
            return 1;
        }
        module.Write(args[2]);
        return 0;
    }
}
