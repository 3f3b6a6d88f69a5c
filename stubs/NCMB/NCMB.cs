// Stand-in for NCMB (NIFCLOUD mobile backend SDK): the game imports the namespace but uses nothing from it.
namespace NCMB { }
