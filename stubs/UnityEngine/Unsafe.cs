// Stand-in for the namespace Unity.Collections.LowLevel.Unsafe that GameManager.cs names; the game
// calls nothing in it. Not Unity itself.
namespace Unity.Collections.LowLevel.Unsafe
{
    public static class UnsafeUtility
    {
    }
}
