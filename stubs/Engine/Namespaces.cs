// Stand-ins for the two namespaces of the Unity scripting runtime that the scripts import and use
// nothing from.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
	}
}

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
	}
}
