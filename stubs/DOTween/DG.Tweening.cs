// Stand-in for DOTween (Demigiant): the game imports DG.Tweening but uses nothing from it (an internal placeholder type makes the namespace exist in the assembly).
namespace DG.Tweening { static class Placeholder { } }
