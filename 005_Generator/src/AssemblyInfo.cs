using System.Runtime.CompilerServices;

// Generator.Trucks, Generator.Cameras and Generator.Global are internal; the tests drive them.
[assembly: InternalsVisibleTo("Generator.Tests")]
