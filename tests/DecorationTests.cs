/*
 * Drives the title scene and the pass panel frame by frame through host wait commands. It checks
 * label size, clip play counts, the splash object, the hole scale, the dissolve amount and the
 * ribbon tween at fixed points in time. The checks are cumulative, so each wait is counted from
 * the end of the one before.
 */
using System.Linq;
using DG.Tweening;
using GameFreamwork.UISystem;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class DecorationTests : GameTest
    {
        [Fact]
        public void TitleLabelIsEatenSoundLoopsSplashGoesAndDissolveCycles()
        {
            Start();
            var label = Find<RectTransform>("Title Label");
            var hole = Find<RectTransform>("Label Hole");
            Run("wait 0.4");
            // At 0.4 s the clip has not played and the label keeps its width of 100. By 1.2 s the
            // clip has played at least once, the width is 75 and the label has moved to a positive
            // x.
            Assert.Equal(0, Plays("sound_风"));
            Assert.Equal(100, label.sizeDelta.x);
            Run("wait 0.8");
            int plays = Plays("sound_风");
            Assert.True(plays > 0);
            Assert.Equal(75, label.sizeDelta.x);
            Assert.True(label.position.x > 0);
            Run("wait 0.7");
            // The splash exists at 1.9 s and is gone by 2.2 s, while the hole scale has left 1 by
            // then.
            Assert.NotNull(Find<AutoDestroy>("Splash"));
            Run("wait 0.3");
            Assert.Null(Find<AutoDestroy>("Splash"));
            Assert.NotEqual(1, hole.localScale.x);
            Run("wait 1.2");
            // The play count holds for 1.2 s more, then rises by exactly one in the next 0.4 s.
            Assert.Equal(plays, Plays("sound_风"));
            Run("wait 0.4");
            Assert.Equal(plays + 1, Plays("sound_风"));
            Run("wait 2.2");
            Assert.Equal(0, label.sizeDelta.x);
            Assert.Equal(Vector3.zero, hole.localScale);
            var dissolve = Find<Timed>("Dissolve").GetComponent<Renderer>().material;
            // At about 6.2 s from start, the label width and hole scale are zero and the dissolve
            // amount is near 0.6. Some 9.2 s later it is back near 0.
            Assert.InRange(dissolve.GetFloat("_Amount"), 0.55f, 0.65f);
            Run("wait 9.2");
            Assert.InRange(dissolve.GetFloat("_Amount"), 0, 0.05f);
        }

        [Fact]
        public void PassPanelRibbonFallsAndRestartsItsTweenBelowTheBottom()
        {
            Start(1);
            Run("wait 0.1");
            // The pass panel is opened straight through UIManager, not by finishing the level.
            var pass = UIManager.Instance.LoadModule<UIPanel_Pass>(UIPanel_Pass.path);
            var ribbon = Find<UI_KnifeShop_Ribbon>();
            var tween = ribbon.GetComponent<DOTweenAnimation>();
            float start = ribbon.transform.localPosition.y;
            Assert.Equal(pass.transform, ribbon.transform.parent);
            Run("wait 1");
            Assert.True(ribbon.transform.localPosition.y < start - 40);
            Assert.False(tween.IsPlaying);
            float y = start;
            // Single frames are stepped, capped at 2000, until the tween plays again. y keeps the
            // last height seen before that restart, which must lie within 5 of the ribbon's
            // bottom.
            for (int i = 0; i < 2000 && !tween.IsPlaying; i++) { y = ribbon.transform.localPosition.y; Host.Step(); }
            Assert.True(y < ribbon.bottom + 5);
            Run("wait 0.2");
            // The pass panel has set timeScale to 0, yet the restarted tween has still carried the
            // ribbon above 400.
            Assert.Equal(0, Time.timeScale);
            Assert.True(ribbon.transform.localPosition.y > 400);
            pass.gameObject.SetActive(false);
            // Reactivating the panel puts the ribbon back at the height it had when the panel was
            // first loaded.
            pass.gameObject.SetActive(true);
            Assert.Equal(start, ribbon.transform.localPosition.y);
        }
    }
}
