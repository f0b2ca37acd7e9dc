// Stand-in for the DOTween tween plug-in (DG.Tweening): none of its types are called yet.
namespace DG.Tweening
{
}
