// Stand-in for SimpleJSON: the game imports the namespace but uses nothing from it.
namespace SimpleJSON { }
