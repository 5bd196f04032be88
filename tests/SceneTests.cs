/*
 * Drives the built match scene through Play.Run time and input commands, then checks the visible
 * results: breakable props, the countdown timer, a fading can, the intro panel, a sprite animation
 * and a moving sphere. Each test first builds the scene with MatchScene.Build or Play.Start, so no
 * test depends on state left by another.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneTests
{
    [Fact]
    public void EachKindOfPropBreaksIntoFlungPiecesAndRebuilds()
    {
        MatchScene.Build();
        Play.Run("wait 0.1");
        foreach (GameObject prop in MatchScene.Pieces.Keys)
        {
            // Start positions are taken before the break so that both the fling and the rebuild
            // can be measured against them.
            Vector3[] start = MatchScene.Pieces[prop].Select(p => p.transform.position).ToArray();
            // Picks the first child without an ObjectBreakerChild as the unbroken model; it is
            // null when every child is a piece, hence the null checks below.
            GameObject whole = prop.transform.Cast<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.GetComponent<ObjectBreakerChild>() == null);
            prop.GetComponent<ParentBreaker>().Destruction();
            // The pieces ignore a rebuild for 3 s after the break, so the whole prop stays hidden.
            Play.Run("click Rebuild" + prop.name, "wait 3.1");
            Assert.All(MatchScene.Pieces[prop], p => Assert.True(p.GetComponent<MeshRenderer>().enabled && p.transform.parent == null));
            // Each piece must end more than 0.5 units from its own start index, proving it was
            // flung rather than merely unparented.
            Assert.All(MatchScene.Pieces[prop].Select((p, i) => Vector3.Distance(p.transform.position, start[i])), d => Assert.True(d > 0.5f, prop.name));
            Assert.True(whole == null || !whole.GetComponent<MeshRenderer>().enabled, prop.name);

            // This click comes after the 3 s window, so it rebuilds: pieces return to their exact
            // start positions under the prop.
            Play.Run("click Rebuild" + prop.name, "wait 3.1");
            Assert.Equal(start, MatchScene.Pieces[prop].Select(p => p.transform.position));
            Assert.All(MatchScene.Pieces[prop], p => Assert.Same(prop.transform, p.transform.parent));
            Assert.True(whole == null || whole.GetComponent<MeshRenderer>().enabled, prop.name);
        }
    }

    [Fact]
    public void TimerCountsDownFromThreeMinutes()
    {
        MatchScene.Build();
        Text timer = Play.Find("TimerText").GetComponent<Text>();
        Play.Run("wait 1.25");
        // StartsWith checks only the leading digits of the text.
        Assert.StartsWith("02:58:07", timer.text);
        // At 30 frames a second the timer runs twice a frame and still keeps time.
        for (int frame = 0; frame < 60; frame++) Host.Step(1 / 30f);
        // Sixty steps of 1/30 s add 2 s, so the display drops by exactly two seconds.
        Assert.StartsWith("02:56:07", timer.text);
        Play.Run("wait 60");
        Assert.StartsWith("01:56:07", timer.text);
    }

    [Fact]
    public void ACanFadesInTheSecondHalfOfItsTimeAndIsThenRemoved()
    {
        Play.Start();
        Play.Run("press 3 y", "wait 1.9");
        Material material = Object.FindObjectOfType<DestroyTimer>().GetComponent<MeshRenderer>().material;
        Assert.Equal(1f, material.color.a);
        Play.Run("wait 1");
        // At 2.9 s the alpha is partway through its fade.
        Assert.InRange(material.color.a, 0.3f, 0.5f);
        Play.Run("wait 1.2");
        Assert.Empty(Object.FindObjectsOfType<DestroyTimer>());
    }

    [Fact]
    public void IntroPanelShowsTheGameUISlidesUpAndIsDestroyed()
    {
        MatchScene.Build();
        GameObject panel = Play.Find("IntroPanel");
        Play.Run("wait 2.9");
        Assert.Null(Play.Find("GameUI"));
        Play.Run("wait 0.6");
        Assert.NotNull(Play.Find("GameUI"));
        Assert.InRange(panel.transform.localPosition.y, 300, 500);
        Play.Run("wait 0.6");
        // Unity's overloaded equality makes a destroyed object compare equal to null.
        Assert.True(panel == null);
    }

    [Fact]
    public void SpriteAnimatorCyclesTheResourcesFramesAtTenPerSecond()
    {
        MatchScene.Build();
        Image image = Object.FindObjectOfType<Image>();
        foreach (string wait in new[] { "wait 1.05", "wait 0.1", "wait 0.1", "wait 0.1", "wait 0.1" })
        {
            Play.Run(wait);
            // At 1.05 s, (int)(10.5) is 10 and 10 % 4 is 2, so frame2 is expected.
            Assert.Equal("frame" + (int)(Time.time * 10) % 4, image.sprite.name);
        }
    }

    [Fact]
    public void SphereTurnsThenMovesToItsTargetAgainAndAgain()
    {
        MatchScene.Build();
        Transform sphere = Play.Find("Sphere1").transform;
        Play.Run("wait 1.05");
        Assert.True(Quaternion.AngleAxis(-90, Vector3.forward) == sphere.rotation);
        Play.Run("wait 0.5");
        Assert.True(Vector3.Distance(sphere.position, new Vector3(1, 0, 9.5f)) < 0.3f);
        Play.Run("wait 1");
        // A second second later the sphere is again near the same target, showing the cycle
        // repeats.
        Assert.True(Vector3.Distance(sphere.position, new Vector3(1, 0, 9.5f)) < 0.3f);
    }
}
