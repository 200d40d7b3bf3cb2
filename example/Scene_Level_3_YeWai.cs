using UnityEngine;
using static Example.Build;

namespace Example
{
    public static partial class Scenes
    {
        static void Level_3_YeWai()
        {
            var scene = Level();
        }
    }
}
