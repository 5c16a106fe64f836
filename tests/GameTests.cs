/*
 * Plays the example game headless: each test builds the scene, drives it through Host with
 * simulated clicks, key presses and frames, and checks scores, stock, animation clips, spawned
 * objects and saved preferences. Objects are looked up by tag or scene path on each use, so they
 * follow whatever scene the constructor built. Clicks at (400, 300) and (400, 290) land on the
 * kid, and (430, 290) misses him, as the asserted scores and miss counts show. Time passes either
 * in simulated seconds with Host.Run or frame by frame with RunUntil.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds the example's scene and plays it through the stand-in, as the example does.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Console output is kept here so tests can search it for printed sound lines, such as "sound
    /// NoArticle 1".
    /// </summary>
    readonly StringWriter output = new StringWriter();

    /// <summary>
    /// xUnit makes a new instance for each test, so every test redirects the console and builds the
    /// scene again. Both are process-wide, so the assembly attribute above stops tests from running
    /// in parallel.
    /// </summary>
    public GameTests()
    {
        Console.SetOut(output);
        Scene.Build();
    }

    static Article Article { get { return GameObject.FindWithTag("GameController").GetComponent<Article>(); } }
    static GUIManager Gui { get { return GameObject.FindWithTag("MainCamera").GetComponent<GUIManager>(); } }
    static PressKeyToPlayAnim Keys { get { return GameObject.FindWithTag("MainCamera").GetComponent<PressKeyToPlayAnim>(); } }
    static GameObject Kid { get { return GameObject.Find("Player(Clone)"); } }
    static NavMeshAgent Agent { get { return Kid.GetComponent<NavMeshAgent>(); } }
    /// <summary>
    /// The name of the first clip state reported for layer 0 of the kid's Animator, which tells the
    /// tests which animation is playing.
    /// </summary>
    static string Clip { get { return Kid.GetComponent<Animator>().GetCurrentAnimationClipState(0)[0].clip.name; } }

    /// <summary>
    /// Advances at most 1000 frames and stops as soon as done holds, then asserts it. A condition
    /// that never comes true fails the test instead of hanging it.
    /// </summary>
    static void RunUntil(Func<bool> done)
    {
        for (int i = 0; i < 1000 && !done(); i++)
        {
            Host.Frame();
        }
        Assert.True(done());
    }

    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " is not " + actual);
    }

    [Fact]
    public void ClickOnTheKidThrowsTheChosenItemFromTheLine()
    {
        Article.SetArticleType(Article.ArticleType.ArticleType_Tomato);
        Host.Click(400, 300);
        GameObject tomato = GameObject.Find("Tomato(Clone)");
        Vector3 line = GameObject.Find("MainCamera/Line").transform.position;
        RaycastHit hit;
        Assert.True(Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(400, 300, 0)), out hit));
        Vector3 heading = new Vector3(hit.point.x - line.x, 0, hit.point.z - line.z).normalized;
        // y = 300 of 600 is 30 degrees: halfway from 20% to 80% of the height maps to 0 to 60.
        Near(line, tomato.transform.position);
        // A throw speed of 20 at 30 degrees splits into about 17.32 along the flat heading and 10
        // upward (20 times sin 30).
        Near(heading * (20 * Mathf.Cos(30 * Mathf.Deg2Rad)) + new Vector3(0, 10, 0), tomato.rigidbody.velocity);
        Assert.Equal(4, Gui.GetArticleNum(Article.ArticleType.ArticleType_Tomato));

        RunUntil(Article.GetCanThrow);
        // Emptying stock slot 3 makes the next click play the NoArticle sound, and the first
        // tomato is left where it flew, not put back at the line.
        Gui.articleNum[3] = 0;
        Host.Click(400, 300);
        Assert.Contains("sound NoArticle 1", output.ToString());
        Assert.NotEqual(line, tomato.transform.position);
    }

    [Fact]
    public void EggStockNeverGoesDown()
    {
        Host.Click(400, 300);
        Assert.Equal(5, Gui.GetArticleNum(Article.ArticleType.ArticleType_Egg));
    }

    [Fact]
    public void HitOnTheBackPaysAsTheHeadAndTwoHitsAngerTheKidWithDizzyStars()
    {
        Host.Click(400, 300);
        RunUntil(() => Gui.GetHitNum() == 1);
        Assert.Equal(13, Gui.GetScore());
        Assert.Equal("Animation54", Clip);
        // The splat is parented under the collider that was hit and placed at that collider's
        // position; three seconds later it is gone.
        GameObject splat = GameObject.Find("Player(Clone)/BackCollider/EggOnGround(Clone)");
        Near(GameObject.Find("Player(Clone)/BackCollider").transform.position, splat.transform.position);

        Host.Click(400, 300);
        RunUntil(() => Gui.GetHitNum() == 2);
        Assert.Contains(Clip, new[] { "Animation20", "Animation22", "Animation23", "Animation24", "Animation25", "Animation26", "Animation28", "Animation32", "Animation32-2", "Animation34", "Animation35" });
        Near(Kid.transform.position + new Vector3(0, 1.6f, 0), GameObject.Find("dizzyEffect(Clone)").transform.position);
        Host.Run(3);
        Assert.Null(GameObject.Find("Player(Clone)/BackCollider/EggOnGround(Clone)"));
    }

    [Fact]
    public void TwoHitsOnTheAssAngerTheKidWithoutDizzyStars()
    {
        Host.Click(400, 290);
        RunUntil(() => Gui.GetHitNum() == 1);
        Assert.Equal(11, Gui.GetScore());
        Assert.Equal("Animation55", Clip);
        Host.Click(400, 290);
        RunUntil(() => Gui.GetHitNum() == 2);
        Assert.NotEqual("Animation55", Clip);
        Assert.Null(GameObject.Find("dizzyEffect(Clone)"));
    }

    [Fact]
    public void MissShowsTheGroundCopyWhereItLandsAndTheThirdMissMakesTheKidHappy()
    {
        Host.Click(430, 290);
        // The miss is judged once the splash effect exists; the ground copy then sits 0.3 units
        // above it.
        RunUntil(() => GameObject.Find("jidanEffect(Clone)") != null);
        Near(GameObject.Find("jidanEffect(Clone)").transform.position + new Vector3(0, 0.3f, 0), GameObject.Find("EggOnGround(Clone)").transform.position);
        Assert.Equal(1, Article.GetNotHitNum());

        for (int miss = 2; miss <= 3; miss++)
        {
            Host.Click(430, 290);
            RunUntil(Article.GetCanThrow);
        }
        // After the third miss the kid plays one of the happy clips, and his face material leaves
        // NormalFace and returns to it within a second.
        Assert.Contains(Clip, new[] { "Animation13", "Animation14", "Animation15", "Animation16", "Animation17", "Animation21", "Animation27", "Animation2", "Animation31", "Animation8" });
        SkinnedMeshRenderer face = GameObject.Find("Player(Clone)/______001").GetComponent<SkinnedMeshRenderer>();
        Assert.Equal("NormalFace", face.material.name);
        RunUntil(() => face.material.name != "NormalFace");
        Host.Run(1);
        Assert.Equal("NormalFace", face.material.name);
    }

    [Fact]
    public void AGroundCopyStaysThirtySecondsAfterItsOwnLatestLanding()
    {
        // The ground copies exist before any throw; a hidden copy is parked at Vector3.zero, which
        // is what the final asserts look for.
        GameObject egg = GameObject.Find("EggOnGround(Clone)"), tomato = GameObject.Find("TomatoOnGround(Clone)");
        Host.Click(430, 290);
        RunUntil(Article.GetCanThrow);
        Host.Run(25);
        Article.SetArticleType(Article.ArticleType.ArticleType_Tomato);
        Host.Click(370, 290);
        RunUntil(Article.GetCanThrow);
        Article.SetArticleType(Article.ArticleType.ArticleType_Egg);
        Host.Click(430, 290);
        RunUntil(Article.GetCanThrow);
        // Timeline: the first egg lands and 25 seconds pass, then the tomato and a second egg
        // land. Two seconds later both copies are shown; after 29 more, 31 seconds past those
        // latest landings, both are parked again.
        Host.Run(2);
        Assert.NotEqual(Vector3.zero, egg.transform.position);
        Assert.NotEqual(Vector3.zero, tomato.transform.position);
        Host.Run(29);
        Assert.Equal(Vector3.zero, egg.transform.position);
        Assert.Equal(Vector3.zero, tomato.transform.position);
    }

    [Fact]
    public void HandHitThrownBackSplatsTheScreenForASecond()
    {
        // Finds a seed from 0 to 99 whose first Random.Range(0, 3) gives 1 and sets it again, so
        // the sequence restarts and the next such draw gives 1. First throws if no seed in the
        // range qualifies.
        int seed = Enumerable.Range(0, 100).First(s => { Random.seed = s; return Random.Range(0, 3) == 1; });
        Random.seed = seed;
        Article.HitPlayer(Article.BodyParts.BodyParts_lHand, Article.ArticleType.ArticleType_Egg);
        Assert.Equal(0, Gui.GetHitNum());
        Assert.Equal("Animation10", Clip);
        MeshRenderer screen = GameObject.Find("MainCamera/EggOnGround").GetComponent<MeshRenderer>();
        // A tomato thrown while the kid winds up does not change what he throws back.
        Article.SetArticleType(Article.ArticleType.ArticleType_Tomato);
        Host.Click(430, 290);
        // The screen splat must stay hidden for 1.3 seconds, show by 1.5 seconds and be gone by
        // 2.5 seconds.
        Host.Run(1.3f);
        Assert.False(screen.enabled);
        Host.Run(0.2f);
        Assert.True(screen.enabled);
        Host.Run(1);
        Assert.False(screen.enabled);
    }

    [Fact]
    public void NotHitPlayer1ThrowsFromPlayerRunFirstTowardTheKid()
    {
        Article.NotHitPlayer1();
        GameObject egg = GameObject.Find("Egg(Clone)");
        // The expected start is one unit above the PlayerRunFirst object and 1 / cos(0.26179168),
        // about 1.035 units, ahead of it in z.
        Vector3 start = GameObject.FindWithTag("PlayerRunFirst").transform.position + new Vector3(0, 1, 1 / Mathf.Cos(0.26179168f));
        Near(start, egg.transform.position);
        Vector3 toKid = Kid.transform.position - start, velocity = egg.rigidbody.velocity;
        Near(new Vector3(toKid.x, 0, toKid.z).normalized, new Vector3(velocity.x, 0, velocity.z).normalized);
        Assert.True(velocity.y > 0);
    }

    [Fact]
    public void CurvilinearMotionMovesTheItemThroughThePath()
    {
        Transform[] path = new[] { new Vector3(0, 1, 0), new Vector3(0, 1, 4), new Vector3(3, 1, 4) }
            .Select(p => { GameObject point = new GameObject("Point"); point.transform.position = p; return point.transform; }).ToArray();
        // The path is 4 + 3 = 7 units long. After 1 second the egg is 3.5 units along, still on
        // the first leg at (0, 1, 3.5), so the whole move takes 2 seconds. At 2.5 seconds it rests
        // at the last point.
        Article.CurvilinearMotion(path, 2, 1);
        GameObject egg = GameObject.Find("Egg(Clone)");
        Near(path[0].position, egg.transform.position);
        Host.Run(1);
        Near(new Vector3(0, 1, 3.5f), egg.transform.position);
        Host.Run(1.5f);
        Near(path[2].position, egg.transform.position);
    }

    [Fact]
    public void SaveDataStoresTheScoreAndOnlyEverRaisesTheBest()
    {
        Gui.AddMoney(13);
        Article.SaveData();
        Assert.Equal(0, PlayerPrefs.GetInt("WinOrNot"));
        Assert.Equal(13, PlayerPrefs.GetInt("ScoreLastGet"));
        Assert.Equal(13, PlayerPrefs.GetInt("BestScore"));

        // With the best raised to 50 by hand, the second save keeps 50; thirty hits are enough for
        // WinOrNot to read 1.
        PlayerPrefs.SetInt("BestScore", 50);
        for (int i = 0; i < 30; i++)
        {
            Gui.AddHitNum();
        }
        Article.SaveData();
        Assert.Equal(1, PlayerPrefs.GetInt("WinOrNot"));
        Assert.Equal(50, PlayerPrefs.GetInt("BestScore"));
    }

    [Fact]
    public void ZoneSendsTheKidToOneOfItsPositionsAndAPausingDodgeStopsHimUntilItsEnd()
    {
        Keys.PlayCrawlAnim();
        // A z beyond 360 means the crawl has moved the kid on; half a second later he is still
        // moving and not at z 363.
        RunUntil(() => Kid.transform.position.z > 360);
        Host.Run(0.5f);
        Vector3 running = Kid.transform.position;
        Assert.NotEqual(363f, running.z);

        // The dodge clip is picked with the clock's millisecond as seed: retry until one pauses.
        for (DateTime end = DateTime.Now.AddSeconds(2); Agent.enabled && DateTime.Now < end; )
        {
            Keys.PlayDodgeAnim(Article.BodyParts.BodyParts_Head);
        }
        Assert.False(Agent.enabled);
        Host.Run(0.5f);
        Vector3 paused = Kid.transform.position;
        Host.Run(0.4f);
        // While the pausing dodge plays, the kid holds still. Once his agent is enabled again, he
        // reaches x 8 or 12 at z 380 within 6 seconds.
        Near(paused, Kid.transform.position);
        RunUntil(() => Agent.enabled);
        Host.Run(6);
        Assert.Contains(Kid.transform.position.x, new[] { 8f, 12f });
        Assert.Equal(380f, Kid.transform.position.z);
    }

    [Fact]
    public void KeysPlayClipsThatEndInRunOrJog()
    {
        Host.Press(KeyCode.Alpha2);
        Assert.Equal("Animation2", Clip);
        Host.Run(1);
        Assert.Equal("Run", Clip);

        // With isLast set and jogging on, the same key plays Animation34 and ends in Animation62
        // instead of Run.
        Keys.isLast = true;
        Keys.SetJogging(true);
        Host.Press(KeyCode.Alpha2);
        Assert.Equal("Animation34", Clip);
        Host.Run(1);
        Assert.Equal("Animation62", Clip);
    }

    [Fact]
    public void SkateboardClipShowsTheBoardWithItsSound()
    {
        Host.Press(KeyCode.Alpha6);
        Host.Frame();
        Assert.True(GameObject.Find("Player(Clone)/huabanche").GetComponent<MeshRenderer>().enabled);
        Assert.Contains("sound Huaban 1", output.ToString());
        Host.Run(1);
        Assert.False(GameObject.Find("Player(Clone)/huabanche").GetComponent<MeshRenderer>().enabled);
    }

    [Fact]
    public void CrawlBlocksShootingAndMovesTheKidOnAtItsEnd()
    {
        Keys.PlayCrawlAnim();
        Host.Click(400, 300);
        // No "sound za" line means the click during the crawl did not shoot.
        Assert.DoesNotContain("sound za", output.ToString());
        Host.Run(0.9f);
        // The kid stays at z 360 while the crawl plays and ends at (10, 0, 363) once shooting is
        // allowed again.
        Assert.Equal(360f, Kid.transform.position.z);
        RunUntil(() => Keys.CanShoot());
        Near(new Vector3(10, 0, 363), Kid.transform.position);
    }

    [Fact]
    public void JumpPlaysAnimation52AndEndsAtItsFixedPosition()
    {
        Keys.PlayJumpUpAnim(0);
        Assert.Equal("Animation52", Clip);
        RunUntil(() => Clip != "Animation52");
        Near(new Vector3(10.0294f, 3.732102f, 401.129f), Kid.transform.position);
    }

    [Fact]
    public void AimingDeviceSitsOnTheKidFacingTheCamera()
    {
        Host.Frame();
        Transform aim = GameObject.Find("AimingDevice").transform;
        Near(Kid.transform.position, aim.position);
        // The device's forward axis, taken to world space, must point from it toward the camera.
        Near((GameObject.Find("MainCamera").transform.position - aim.position).normalized, aim.TransformDirection(Vector3.forward));
    }

    [Fact]
    public void MenuPlayLoadsTheLevel()
    {
        GameObject.Find("Menu").SendMessage("OnClick");
        Assert.Equal("XiaoJianJian", Application.loadedLevelName);
    }
}
