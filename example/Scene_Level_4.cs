using UnityEngine;
using static Example.Build;

namespace Example
{
    public static partial class Scenes
    {
        static void Level_4()
        {
            var scene = Level();
        }
    }
}
