// Stand-in for NCMB (NIFCLOUD mobile backend SDK): the game imports the namespace but uses nothing from it (an internal placeholder type makes the namespace exist in the assembly).
namespace NCMB { static class Placeholder { } }
