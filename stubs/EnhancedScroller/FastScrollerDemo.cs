// Stand-in for the EnhancedScroller demo namespace FastScrollerDemo: the game imports it but uses nothing from it.
namespace FastScrollerDemo { }
