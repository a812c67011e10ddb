// Stand-in for Holoville's HOTween: only HOPath, which the scripts use as a field type.
namespace Holoville.HOTween.Path
{
	public class HOPath
	{
	}
}

namespace Holoville.HOTween.Core
{
	// HOTween's core namespace, which EnemyController names in a using directive.
	internal class Placeholder
	{
	}
}
