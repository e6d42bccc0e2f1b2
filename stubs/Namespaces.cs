// Stand-in for DoozyUI and DOTween (DG.Tweening): the game only names them in `using`, so
// empty namespaces are enough.
namespace DoozyUI { }
namespace DG.Tweening { }
