// Stand-in for the SQLite4Unity3d plugin's namespace only: the game's database calls are served by
// the NuGet package sqlite-net-pcl (namespace SQLite), which has the same API; this empty namespace
// lets the scripts' `using SQLite4Unity3d;` lines compile.
namespace SQLite4Unity3d { }
