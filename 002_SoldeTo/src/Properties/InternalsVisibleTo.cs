// The add-in's tests reach its internal parts (the numbering manager's firm list load).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("AddIn.Tests")]
