// Stand-in for Anti-Cheat Toolkit (CodeStage): the game imports its ObscuredTypes namespace but uses nothing from it.
namespace CodeStage.AntiCheat.ObscuredTypes { }
