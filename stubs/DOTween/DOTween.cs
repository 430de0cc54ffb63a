// Stands in for DOTween (DG.Tweening): src only imports the namespace (ScoreCardSnapScroll) and starts no tween, so it holds one empty type.
namespace DG.Tweening { public static class DOTween { } }
