using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// General Information about this assembly
[assembly: AssemblyDescription("DBConnMgr  Dynamic Link Library for stand-alone DB Explorer")]
[assembly: AssemblyCulture("")]

// Setting ComVisible to false 
[assembly: ComVisible(false)]

// The following GUID is for the ID 
[assembly: Guid("7fb67d24-b4cc-4c49-9e8f-7c4065bcaf71")]

// Version information for an assembly

[assembly: AssemblyVersion("1.0.0.0")]

// The never-called SQL tokenisers (TablesParser, Lexis) are internal; the tests reach them.
[assembly: InternalsVisibleTo("BackEnd.Tests")]
