using System.Runtime.CompilerServices;

// Testy knihovny pracují i s vnitřními třídami (číselníky, zdroje).
[assembly: InternalsVisibleTo("Enterprise.Tests")]
