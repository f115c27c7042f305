/*
 * Prints what a set of CSPro library calls return. The two extern aliases let two assemblies that
 * both define CSPro.Util be referenced side by side, and Util names the namespace from the
 * CSProUtil assembly. The last two lines create a Names object through each alias and print each
 * one's assembly name, which shows which assembly each alias resolved to.
 */
extern alias CSProUtil;
extern alias zUtilCLR;
using System;
using CSPro.Dictionary;
using SaveArrayViewer;
using Util = CSProUtil::CSPro.Util;

// Calls each library's members and prints what they give.
internal static class Program
{
    private static void Main()
    {
        // Splits at "=", and the second call shows the result for input without "=".
        FileFunctions.SplitString("Name=Value", out string lhs, out string rhs);
        Console.WriteLine("SplitString(\"Name=Value\"): \"{0}\" and \"{1}\"", lhs, rhs);
        FileFunctions.SplitString("Name", out lhs, out rhs);
        Console.WriteLine("SplitString(\"Name\"): \"{0}\" and \"{1}\"", lhs, rhs);
        Console.WriteLine("RelativeToAbsolutePath(\"C:\\a\\b\", \"..\\..\\x.txt\"): {0}",
            FileFunctions.RelativeToAbsolutePath("C:\\a\\b", "..\\..\\x.txt"));
        // An array enumerator starts before the first element, and blank entries come before
        // "first".
        var lines = new[] { "", "  ", "first" }.GetEnumerator();
        Console.WriteLine("ReadToNextValidLine: \"{0}\"", FileFunctions.ReadToNextValidLine(lines).Current);
        // This second call continues from the same enumerator after the first call advanced it.
        Console.WriteLine("ReadToNextValidLine when exhausted: {0}", FileFunctions.ReadToNextValidLine(lines) == null ? "null" : "a line");

        Console.WriteLine("Versioning.Version(): {0}", Util.Versioning.Version());
        // Prints whether BOTH has exactly the combined bits of PUT and GET.
        Console.WriteLine("SyncDirection.BOTH == PUT | GET: {0}", Util.SyncDirection.BOTH == (Util.SyncDirection.PUT | Util.SyncDirection.GET));
        Console.WriteLine("SyncServerType: {0}", string.Join(", ", Enum.GetNames(typeof(Util.SyncServerType))));
        Console.WriteLine("DataType: {0}", string.Join(", ", Enum.GetNames(typeof(DataType))));
        Console.WriteLine("SpecialValue: {0}", string.Join(", ", Enum.GetNames(typeof(SpecialValue))));
        Console.WriteLine("new CSPro.Util.Names() from 006: {0}", new Util.Names().GetType().Assembly.GetName().Name);
        Console.WriteLine("new CSPro.Util.Names() from 007: {0}", new zUtilCLR::CSPro.Util.Names().GetType().Assembly.GetName().Name);
    }
}
