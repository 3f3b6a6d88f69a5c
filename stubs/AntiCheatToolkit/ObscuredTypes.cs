// Stand-in for Anti-Cheat Toolkit (CodeStage): the game imports its ObscuredTypes namespace but uses nothing from it (an internal placeholder type makes the namespace exist in the assembly).
namespace CodeStage.AntiCheat.ObscuredTypes { static class Placeholder { } }
