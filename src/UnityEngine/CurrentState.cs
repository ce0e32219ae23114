/*
 * Declares a parameterless void delegate type in the UnityEngine namespace.
 */
namespace UnityEngine
{
    public delegate void CurrentState();
}
