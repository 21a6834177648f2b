using System.Reflection;

// The program's version, shown by Help > About and the splash screen.
[assembly: AssemblyVersion("1.0.0.0")]
