// Stand-in for the game engine: only the base class that the loader's plugins derive from.
namespace UnityEngine
{
    public class MonoBehaviour
    {
    }
}
