using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("FenvaLor")]
[assembly: AssemblyDescription("Start list transfer to the ET-6 timing device")]
[assembly: AssemblyProduct("FenvaLor")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
