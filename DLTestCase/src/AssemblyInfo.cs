using System.Runtime.CompilerServices;

// The tests drive the engine behind the licence check.
[assembly: InternalsVisibleTo("DevelopmentLibrary.Tests")]
