// Stand-in for the Unity engine: lets the console host and the tests reach the engine's object list.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Example")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]
