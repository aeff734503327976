/*
 * Drives single gameplay and menu components through simulated frames and asserts what each one
 * does on its own: the branch's block pool, the recycled trees and the drifting player, the
 * material, FPS, effect and combo components, the donut runner, the title and result menu effects,
 * and the iris. Each test starts a scene through Play, builds its objects inside Host.Build via
 * Built, and advances time with Host.Run or Host.Frame. It then checks positions, flags and logged
 * lines.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ComponentTests
{
    /// <summary>
    /// Makes a sprite over a whole texture 100 wide and the given height, with a centred pivot and
    /// 100 pixels per unit, so these sprites differ only in height.
    /// </summary>
    static Sprite Sprite(float height)
    {
        return UnityEngine.Sprite.Create(new Texture2D(100, (int)height), new Rect(0f, 0f, 100f, height), new Vector2(0.5f, 0.5f), 100f);
    }

    static GameObject At(string name, float x, float y)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0f);
        return go;
    }

    /// <summary>
    /// Returns what build made through the captured local. If Host.Build returns without running
    /// the lambda, the result stays default(T), which is null for these component types.
    /// </summary>
    static T Built<T>(Func<T> build)
    {
        T made = default(T);
        Host.Build(() => made = build());
        return made;
    }

    [Fact]
    public void CreateBranchPoolsFortyScrollingBlocksAndGrowsByABatchWhenEmpty()
    {
        Play.Launch();
        Sprite[] sprites = { Sprite(100f), Sprite(60f), Sprite(30f) };
        Vector2[] sizes = { new Vector2(1f, 0.2f), new Vector2(0.6f, 0.2f), new Vector2(0.3f, 0.2f) };
        CreateBranch branch = Built(() =>
        {
            ScrollMNG scroll = At("Scroll", 0f, 0f).AddComponent<ScrollMNG>();
            scroll.objectsForScroll = new List<GameObject>();
            CreateBranch b = At("Branch", 0f, 0f).AddComponent<CreateBranch>();
            b.scManager = scroll;
            b.Block1Sprite = sprites[0];
            b.Block2Sprite = sprites[1];
            b.Block3Sprite = sprites[2];
            b.Block1ColSize = sizes[0];
            b.Block2ColSize = sizes[1];
            b.Block3ColSize = sizes[2];
            return b;
        });
        // After one second the first batch must be full: 40 blocks, 1 unit apart, from y 1 up to y
        // 40.
        Host.Run(1f, Play.Frame);
        List<GameObject> blocks = branch.scManager.objectsForScroll;
        Assert.Equal(40, blocks.Count);
        Assert.Equal(1f, blocks[0].transform.position.y, 2);
        Assert.Equal(40f, blocks[39].transform.position.y, 2);
        Assert.All(blocks, b => Assert.True(b.CompareTag("blocks") && b.GetComponent<Rigidbody2D>().isKinematic));
        // Each block's collider has the size of the sprite it drew.
        Assert.All(blocks, b => Assert.Equal(sizes[Array.IndexOf(sprites, b.GetComponent<SpriteRenderer>().sprite)], b.GetComponent<BoxCollider2D>().size));

        // Blocks are handed out from the end of the list, so the top block comes first; 39 more
        // calls use up the batch.
        Assert.Same(blocks[39], branch.GetBlock());
        for (int i = 0; i < 39; i++)
            branch.GetBlock();
        // On an empty pool the call must add a batch of 40, giving 80 in all, and return the
        // newest block, at y 81.
        GameObject next = branch.GetBlock();
        Assert.True(blocks.Count == 80 && blocks[79] == next);
        Assert.Equal(81f, next.transform.position.y, 2);

        // A block made by Blocks.SetObject directly gets the tag and layer 3 but a non-kinematic
        // body. With a 50-pixel sprite at unit scale its height must read 0.005.
        GameObject plain = new Blocks().SetObject(Sprite(50f), Vector3.one, new Vector3(0f, 3f, 0f), new Vector2(2f, 1f));
        Assert.True(plain.CompareTag("blocks") && plain.layer == 3 && !plain.GetComponent<Rigidbody2D>().isKinematic);
        Assert.Equal(0.005f, plain.AddComponent<InGameBlock>().GetBlockHeight(), 5);
        Play.NoExceptions();
    }

    [Fact]
    public void TreeBelowTheBottomJumpsAboveTheLastAndThePlayerDriftsIntoItsTrigger()
    {
        Play.Launch();
        treeRepeater low = null, high = null;
        treeManager trees = null;
        playerManager player = Built(() =>
        {
            // With the bottom marker at y -6, only Low at y -7 lies below it and may be recycled;
            // High at y 0 must stay where it is.
            At("BottomOutside", 0f, -6f);
            trees = At("Trees", 0f, 0f).AddComponent<treeManager>();
            // The recycled tree must land 5.6 above this last tree, at 15.6, and become the new
            // last tree.
            trees.lastTreeObj = At("Last", 0f, 10f);
            low = At("Low", 0f, -7f).AddComponent<treeRepeater>();
            high = At("High", 0f, 0f).AddComponent<treeRepeater>();
            GameObject go = At("Player", 0f, 3f);
            go.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.2f);
            go.AddComponent<Animator>();
            // The player drifts right at 1 unit per second, so x is 0.25 after 0.25 s. With both
            // boxes 0.2 wide, it first touches Mark at x 0.3, between the two Run calls, and that
            // fires the StartingPoint trigger.
            At("Mark", 0.5f, 3f).AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.2f);
            playerManager p = go.AddComponent<playerManager>();
            p.playerObject = go;
            return p;
        });
        Host.Run(0.25f, Play.Frame);
        Assert.Equal(0.25f, player.transform.position.x, 2);
        Assert.DoesNotContain(Play.Log, l => l.Contains("trigger"));
        Host.Run(0.35f, Play.Frame);
        Assert.Contains("Log: Animator Player trigger StartingPoint", Play.Log);
        Assert.Equal(15.6f, low.transform.position.y, 3);
        Assert.True(trees.lastTreeObj == low.gameObject && high.transform.position.y == 0f);

        // In the Run state the drift must stop, so x stays put for half a second.
        player.currentState = playerManager.States.Run;
        float x = player.transform.position.x;
        Host.Run(0.5f, Play.Frame);
        Assert.Equal(x, player.transform.position.x);
        Play.NoExceptions();
    }

    [Fact]
    public void MaterialFpsEffectsAndComboComponentsDoTheirWork()
    {
        Play.Launch();
        EffectManager effects = null;
        InGameCombo combo = null;
        materialManager gray = Built(() =>
        {
            At("Fps", 0f, 0f).AddComponent<FPSDisplay>();
            effects = At("Effects", 0f, 0f).AddComponent<EffectManager>();
            effects.FeverEffect = new GameObject[9];
            effects.bEffect = new bool[9];
            for (int i = 0; i < 9; i++)
            {
                effects.FeverEffect[i] = At("Effect" + i, 0f, 0f);
                effects.FeverEffect[i].AddComponent<InGameEffect>()._animator = effects.FeverEffect[i].AddComponent<Animator>();
            }
            combo = At("Combo", 0f, 0f).AddComponent<InGameCombo>();
            combo._Ani = combo.gameObject.AddComponent<Animator>();
            return At("Gray", 0f, 0f).AddComponent<materialManager>();
        });
        // A fixed 0.02 s frame is 20.0 ms, and 1 / 0.02 = 50 fps, which is the label the FPS
        // display must draw.
        Host.Run(4f, 0.02f);
        Assert.Equal("20.0 ms (50 fps)", GUI.lastLabel);
        Assert.Equal(0f, gray.mt.GetFloat("_EffectAmount"));
        gray.grayscale = 0.7f;
        Host.Frame(Play.Frame);
        Assert.Equal(0.7f, gray.mt.GetFloat("_EffectAmount"));

        // After two calls slot 1 is taken and playing GetEffect while slot 2 is free; seven more
        // calls fill all nine slots.
        effects.ActiveFeverEffect(Vector3.zero);
        effects.ActiveFeverEffect(Vector3.zero);
        Assert.True(effects.bEffect[1] && !effects.bEffect[2] && effects.FeverEffect[1].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("GetEffect"));
        for (int i = 0; i < 7; i++)
            effects.ActiveFeverEffect(Vector3.zero);
        // An effect moved to y -11 must be freed by the next frame, so the following call reuses
        // slot 4 at (5, 5). With every slot busy again, the call at (9, 9) must place nothing.
        effects.FeverEffect[4].transform.position = new Vector3(0f, -11f, 0f);
        Host.Frame(Play.Frame);
        effects.ActiveFeverEffect(new Vector3(5f, 5f, 0f));
        Assert.Equal(new Vector3(5f, 5f, 0f), effects.FeverEffect[4].transform.position);
        effects.ActiveFeverEffect(new Vector3(9f, 9f, 0f));
        Assert.DoesNotContain(effects.FeverEffect, e => e.transform.position.x == 9f);

        InGameEffect low = effects.FeverEffect[0].GetComponent<InGameEffect>();
        InGameEffect high = effects.FeverEffect[1].GetComponent<InGameEffect>();
        // Of the two active effects, only the one at y -11 must switch off after a frame. The
        // combo flag clears in the same frame and leaves its animator in ComboAni.
        low.EffectState = high.EffectState = true;
        low.transform.position = new Vector3(0f, -11f, 0f);
        combo.ComboState = true;
        Host.Frame(Play.Frame);
        Assert.True(!low.EffectState && high.EffectState && !combo.ComboState && combo._Ani.GetCurrentAnimatorStateInfo(0).IsName("ComboAni"));
        Play.NoExceptions();
    }

    [Fact]
    public void DonutWaitsOutsideNormalPlayRunsUpInItAndIsDestroyedAbove30()
    {
        Play.Title();
        InGameState state = null;
        InGameDonut donut = Built(() =>
        {
            GameObject holder = At("RunState", 0f, 0f);
            holder.SetActive(false);
            state = holder.AddComponent<InGameState>();
            InGameDonut d = At("Runner", 0f, -2f).AddComponent<InGameDonut>();
            d.gameState = state;
            d._Dust = d.gameObject.AddComponent<ParticleSystem>();
            d.DonutAni = d.gameObject.AddComponent<Animator>();
            return d;
        });
        // Until the state is E_GAME_NORMAL, the donut must stay at y -2 with its animator already
        // in Run.
        Host.Run(0.5f, Play.Frame);
        Assert.True(donut.transform.position.y == -2f && donut.DonutAni.GetCurrentAnimatorStateInfo(0).IsName("Run"));
        state.eGameState = InGameState.GameState.E_GAME_NORMAL;
        Host.Run(1f, Play.Frame);
        Assert.True(donut.Run && donut.transform.position.y > -0.5f);
        float y = 0f;
        // Steps until the donut is destroyed, when its UnityEngine.Object comparison with null
        // turns true, or until Time.time reaches 10, so a donut that never goes can't hang the
        // test. y keeps the last position before destruction, which must lie between 30 and 31.
        while (donut != null && Time.time < 10f)
        {
            y = donut.transform.position.y;
            Host.Frame(Play.Frame);
        }
        Assert.True(donut == null && y > 30f && y < 31f);
        Play.NoExceptions();
    }

    [Fact]
    public void TitleEffectsJumpEaseAndPulseWhileTheMenuIsUp()
    {
        Play.Title();
        MenuTapped tapped = null;
        MenuCrop crop = null;
        MenuJump jump = Built(() =>
        {
            tapped = At("Tapped", 0f, 0f).AddComponent<MenuTapped>();
            tapped.gameState = Play.State;
            crop = At("Crop", 0f, 0f).AddComponent<MenuCrop>();
            return At("Jump", 0f, 1f).AddComponent<MenuJump>();
        });
        Host.Frame(Play.Frame);
        tapped.toMove = 100f;
        MenuBar.Instance.buttonclicked = true;
        // Over 180 frames the jump must swing below 0.95 and above 1.05, but not reach 1.1, around
        // its start at y 1. The crop must swell past 1.19 before shrinking under 0.01.
        float minY = 1f, maxY = 1f, maxScale = 0f;
        for (int f = 0; f < 180; f++)
        {
            Host.Frame(Play.Frame);
            minY = Mathf.Min(minY, jump.transform.position.y);
            maxY = Mathf.Max(maxY, jump.transform.position.y);
            maxScale = Mathf.Max(maxScale, crop.transform.localScale.x);
        }
        Assert.True(minY < 0.95f && maxY > 1.05f && maxY < 1.1f);
        Assert.Equal(100f, tapped.transform.localPosition.y, 1);
        Assert.True(maxScale > 1.19f && crop.transform.localScale.x < 0.01f);

        // With the option menu open the jump must freeze; once the state is E_GAME_NORMAL, Tapped
        // must hide after one frame.
        MenuBar.Instance.isOption = true;
        float y = jump.transform.position.y;
        Host.Run(0.2f, Play.Frame);
        Assert.Equal(y, jump.transform.position.y);
        Play.State.eGameState = InGameState.GameState.E_GAME_NORMAL;
        Host.Frame(Play.Frame);
        Assert.False(tapped.gameObject.activeSelf);
        Play.NoExceptions();
    }

    [Fact]
    public void RainbowsLabelsWobbleResultAndCreditsAnimateOnTheirOwn()
    {
        Play.Launch();
        MenuRainBowLoop loop = null;
        UILabel glow = null, best = null;
        MenuWobble wobble = null;
        MenuResult result = null;
        MenuCredit credit = null;
        MenuRainBow bow = Built(() =>
        {
            loop = At("Loop", 0f, 0f).AddComponent<MenuRainBowLoop>();
            // Loop1 starts at x -520 and Loop2 at x 1040. After 45 frames at speed 100, their
            // first pieces must sit at y 545 and -545, with Loop1's between x 900 and 1050.
            loop.Speed = 100f;
            loop.Loop1 = new[] { At("A", -520f, 0f), At("B", 0f, 0f), At("C", 0f, 0f) };
            loop.Loop2 = new[] { At("D", 1040f, 0f), At("E", 0f, 0f), At("F", 0f, 0f) };
            glow = At("Glow", 0f, 0f).AddComponent<UILabel>();
            glow.gameObject.AddComponent<MenuScoreLabel>().targetColors = new[] { Color.white, Color.black };
            best = At("BestScore", 0f, 0f).AddComponent<UILabel>();
            best.gameObject.AddComponent<MenuLerpScore>();
            wobble = At("Star", 10f, 0f).AddComponent<MenuWobble>();
            wobble.gameObject.AddComponent<UISprite>();
            wobble.TempVecArr = new Vector3[3];
            wobble.MoveRange = 1f;
            wobble.targetColors = new[] { Color.white, Color.black };
            result = At("Results", 0f, 0f).AddComponent<MenuResult>();
            result.ShowObj = new[] { At("R1", 0f, 0f), At("R2", 0f, 0f) };
            Array.ForEach(result.ShowObj, o => o.SetActive(false));
            credit = At("Credit", 0f, 0f).AddComponent<MenuCredit>();
            credit.contents = (RectTransform)new GameObject("Contents", typeof(RectTransform)).transform;
            GameObject sky = At("Sky", 0f, 2f);
            // The bow is a child of a half-scale Sky at y 2; the test reads its local position,
            // whose y must stay 0.
            sky.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
            GameObject strip = At("Bow", 0f, 0f);
            strip.transform.SetParent(sky.transform, false);
            return strip.AddComponent<MenuRainBow>();
        });
        // These are extremes over 45 frames: both colours must pulse below 0.3 red, with the glow
        // coming back up, and the star must wobble below 9.5 and above 11.5 around x 10.
        float minGlow = 1f, minStar = 1f, minX = 10f, maxX = 10f;
        for (int f = 0; f < 45; f++)
        {
            Host.Frame(Play.Frame);
            minGlow = Mathf.Min(minGlow, glow.color.r);
            minStar = Mathf.Min(minStar, wobble.GetComponent<UISprite>().color.r);
            minX = Mathf.Min(minX, wobble.transform.localPosition.x);
            maxX = Mathf.Max(maxX, wobble.transform.localPosition.x);
        }
        Assert.True(result.ShowObj[0].activeSelf && !result.ShowObj[1].activeSelf && !result.LerpState);
        Assert.Equal(-75f, bow.transform.localPosition.x, 0);
        Assert.Equal(0f, bow.transform.localPosition.y);
        Assert.Equal(new Vector2(545f, -545f), new Vector2(loop.Loop1[0].transform.localPosition.y, loop.Loop2[0].transform.localPosition.y));
        Assert.InRange(loop.Loop1[0].transform.localPosition.x, 900f, 1050f);
        Assert.True(minGlow < 0.3f && glow.color.r > minGlow);
        Assert.True(minStar < 0.3f && minX < 9.5f && maxX > 11.5f);
        Assert.Equal(GameDataManager.Shared.GetBestScore().ToString(), best.text);
        // The credits must rise 0.8 per frame from -1900, so 45 frames give -1900 + 36 = -1864.
        Assert.Equal(-1900f + 45 * 0.8f, credit.contents.anchoredPosition.y, 2);

        // About 1.15 s later the second result object shows, its lerp has begun and the bow is
        // past x 300.
        Host.Run(1.15f, Play.Frame);
        Assert.True(result.ShowObj[1].activeSelf && result.LerpState && bow.transform.localPosition.x > 300f);
        Play.NoExceptions();
    }

    [Fact]
    public void IrisOutsideTheRunClosesAndLoadsTheLoader()
    {
        Play.Launch();
        Host.LoadScene("ResultScene");
        MenuCropIRIS iris = Built(() =>
        {
            GameObject go = At("IRIS", 0f, 0f);
            go.AddComponent<UIPanel>().baseClipRegion = new Vector4(0f, 0f, 100f, 100f);
            return go.AddComponent<MenuCropIRIS>();
        });
        Host.Frame(Play.Frame);
        // Setting gameEnd must close the iris and load LoadScene within 1.5 s.
        iris.gameEnd = true;
        Assert.True(Play.Until(() => Application.loadedLevelName == "LoadScene", 1.5f));
        Play.NoExceptions();
    }
}
