// Stand-in for DOTween's plugin namespaces: the option structs named in TweenerCore types, the
// Path type aliased by src/DOTween46.cs, and the namespaces the game's files import.
namespace DG.Tweening.Plugins.Options
{
	public struct FloatOptions { }
	public struct NoOptions { }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
	public class Path { }
}

namespace DG.Tweening.Core.Enums { }
