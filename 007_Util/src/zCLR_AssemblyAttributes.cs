using System.Reflection;
[assembly: AssemblyDescription ("CSPro::zUtilCLR")]
#if HIDE_CLR_INTERNALS
[assembly: AssemblyFileVersion ("7.0.0.0")]
[assembly : AssemblyVersion ("7.0.0.0")]
#endif
