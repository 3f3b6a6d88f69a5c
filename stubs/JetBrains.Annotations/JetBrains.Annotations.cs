// Stand-in for JetBrains.Annotations: the game imports the namespace but uses nothing from it.
namespace JetBrains.Annotations { }
