// Stand-in for SimpleJSON: the game imports the namespace but uses nothing from it (an internal placeholder type makes the namespace exist in the assembly).
namespace SimpleJSON { static class Placeholder { } }
