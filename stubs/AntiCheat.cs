// Stand-in for CodeStage Anti-Cheat Toolkit: the scripts name its namespace in `using` lines and
// use none of its types, so the namespace alone is here.
namespace CodeStage.AntiCheat.ObscuredTypes { }
