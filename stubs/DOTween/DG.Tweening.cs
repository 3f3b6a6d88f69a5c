// Stand-in for DOTween (Demigiant): the game imports DG.Tweening but uses nothing from it.
namespace DG.Tweening { }
