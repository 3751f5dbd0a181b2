// A plain stand-in for Unity's UnityEngine assembly, which can't be had here: only Random.Range(int, int).
namespace UnityEngine
{
    public static class Random
    {
        /// <summary>A random int from min to max, max excluded.</summary>
        public static int Range(int min, int max)
        {
            return System.Random.Shared.Next(min, max);
        }
    }
}
