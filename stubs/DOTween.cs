// Stand-in for DOTween: no script calls it; the scripts only import its namespace, which needs a
// type to exist in a referenced assembly.
namespace DG.Tweening { internal static class DOTween { } }
