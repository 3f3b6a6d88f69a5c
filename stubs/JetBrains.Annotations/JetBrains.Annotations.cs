// Stand-in for JetBrains.Annotations: the game imports the namespace but uses nothing from it (an internal placeholder type makes the namespace exist in the assembly).
namespace JetBrains.Annotations { static class Placeholder { } }
