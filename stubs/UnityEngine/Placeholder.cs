// Stand-in for the Unity engine (filled in by the engine stand-in).
namespace UnityEngine
{
}
