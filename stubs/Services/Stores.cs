// Stand-in for the iOS cloud-save plug-in's namespace (Stores): the iOS adapter only names it.
namespace Stores
{
	internal static class Placeholder
	{
	}
}
