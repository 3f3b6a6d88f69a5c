// Stand-in for the EnhancedScroller demo namespace FastScrollerDemo: the game imports it but uses nothing from it (an internal placeholder type makes the namespace exist in the assembly).
namespace FastScrollerDemo { static class Placeholder { } }
