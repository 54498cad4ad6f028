using System.Runtime.CompilerServices;

// The tests reach the result queues and instrument wrappers through their internal members.
[assembly: InternalsVisibleTo("DevelopmentLibrary.Tests")]
