using System.Runtime.CompilerServices;

// The tests drive the engine behind the licence check (BUILD.md).
[assembly: InternalsVisibleTo("DevelopmentLibrary.Tests")]
