using System;
using System.Linq;
using Demo.HoleCore;
using GameFreamwork;
using GameFreamwork.UISystem;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Tests
{
    public class ZzScratch : GameTest
    {
        readonly ITestOutputHelper o;
        public ZzScratch(ITestOutputHelper o) { this.o = o; }

        [Fact]
        public void Eat()
        {
            Start(1);
            Run("wait 0.5", "click Menu Start", "wait 1");
            Host.mousePosition = new Vector3(960,540,0); Host.mouseHeld = true; Host.Step();
            Host.mousePosition = new Vector3(960,840,0);
            for (int i = 0; i < 200; i++) { Host.Step(); var fx = GameObject.FindObjectsOfType<Effect>(); var all = Resources.FindObjectsOfTypeAll<Effect>(); if (i % 5 == 0) o.WriteLine($"{Time.time:0.00} eats={Host.log.Count(l => l == "play: sound_吃")} fx={string.Join(",", fx.Select(f => f.GetHashCode() + "@" + f.transform.parent?.name))}"); }
            Host.mouseHeld = false; Host.Step();
            o.WriteLine(Example.Program.State());
            o.WriteLine(Log);
            var pool = GameObject.FindObjectsOfType<Transform>().Where(t => t.name == "Object Pool");
            o.WriteLine(string.Join(",", pool.Select(p => p.childCount)));
        }

        [Fact]
        public void Title()
        {
            Start(0);
            var label = Find<RectTransform>("Title Label");
            var hole = Find<RectTransform>("Label Hole");
            for (int i = 0; i < 40; i++)
            {
                Host.Run(0.25f);
                o.WriteLine($"{Time.time:0.00} w={label.sizeDelta.x} x={label.position.x:0.0} hole={hole.localScale} splash={(Find<AutoDestroy>("Splash") != null)} amt={Find<Timed>()?.m_Mat.GetFloat("_Amount")} plays={Host.log.Count(l => l == "play: sound_风")}");
            }
        }
    }
}
