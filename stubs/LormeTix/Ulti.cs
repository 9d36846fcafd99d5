// Stand-in for the LormeTix SDK's Ulti namespace: the game only names it in a using, so it holds one empty placeholder type.
namespace LormeTix.Ulti
{
    // A namespace needs a type to exist; nothing uses this one.
    internal static class Placeholder
    {
    }
}
