/*
 * Tests in-game rules by placing pieces straight onto the cat while the scroll is stopped. The
 * rules covered are lane taps and the combo bonus, coin, food and beer scores, the coin streak,
 * the beer camera tilt, block hits, the continue rule and the consecutive-death count. Pieces come
 * from the named pools through Slot and are positioned with Play.Put, so each rule is hit at known
 * positions and times.
 */
using UnityEngine;
using Xunit;

public class PlayTests
{
    /// <summary>
    /// Normal play with the scroll stopped, so only the pieces a test places reach the cat; a
    /// fresh launch, or one that keeps the save.
    /// </summary>
    static InGameState Still(bool keepSave = false)
    {
        // The keep-save path relaunches and clicks Start itself, rather than using Play.Normal.
        if (keepSave)
        {
            Play.Relaunch();
            Host.LoadScene("TestScene");
            Host.Run(0.6f, Play.Frame);
            Play.Click("Start");
        }
        else
        {
            Play.Normal();
        }
        return Play.Still();
    }

    /// <summary>
    /// A free slot of the pool, or its last one when the stage has taken them all.
    /// </summary>
    static GameObject Slot(string pool)
    {
        InGameCollectionBlock blocks = Play.Get<InGameCollectionBlock>(pool);
        // When every slot is taken the last one is reused, so a test always has an object to
        // place.
        return blocks.GetNoCreatedBlock() ?? blocks.Blocks[blocks.Blocks.Length - 1];
    }

    [Fact]
    public void ATapSwitchesLaneAndATapWithABlockInFrontAddsTheComboBonus()
    {
        InGameState state = Still();
        InGameCat cat = Play.Get<InGameCat>("Cat");
        // The first tap moves the cat from the left lane to the right lane at x 0.32, with no
        // bonus.
        Host.Tap();
        Host.Run(0.05f, Play.Frame);
        Assert.Equal(InGameCat.CatPosition.E_CAT_RIGHT, cat.eCatPosition);
        Assert.Equal(0.32f, cat.transform.position.x, 3);
        Assert.Equal(0, UserManager.Shared.BonusScore);

        // A block just ahead in the right lane sets isCool. Tapping away from it adds 10 to both
        // RealScore and BonusScore, starts the combo at 1 and clears isCool.
        Play.Put(Slot("RBlockObjects"), 1.092f, -0.3f);
        Assert.True(Play.Get<InGameFound>("Found").isCool);
        Host.Tap();
        Host.Run(0.05f, Play.Frame);
        Assert.Equal(-0.19f, cat.transform.position.x, 3);
        Assert.Equal(10f, UserManager.Shared.RealScore);
        Assert.Equal(10, UserManager.Shared.BonusScore);
        Assert.Equal(1, UserManager.Shared.ComboStack);
        Assert.False(Play.Get<InGameFound>("Found").isCool);
        Assert.Equal(InGameState.GameState.E_GAME_NORMAL, state.eGameState);
        Play.NoExceptions();
    }

    [Fact]
    public void ACoinFoodAndBeerOnTheCatsLaneAddACoinAndTheirScores()
    {
        Still();
        InGameScore score = Play.Get<InGameScore>("ScoreManager");
        Play.Put(Slot("CoinObjects"), -0.5f, Play.CatY);
        Assert.Equal(1, UserManager.Shared.GameCoin);
        Assert.Equal(1, UserManager.Shared.CoinCount);
        // Food adds 100 and beer adds 500, so the score reads 600. UserManager shows it one frame
        // later.
        Play.Put(Slot("FoodObjects"), -0.55f, Play.CatY);
        Assert.Equal(100, score.GameScore);
        Play.Put(Slot("BeerObject"), -0.5f, Play.CatY);
        Assert.Equal(600, score.GameScore);
        Host.Frame(Play.Frame);
        Assert.Equal(600, UserManager.Shared.GameScore);
        Play.NoExceptions();
    }

    [Fact]
    public void FiveCoinsWithinFourTenthsOfASecondEachGiveFiveMoreAndALongerGapRestartsTheStreak()
    {
        Still();
        GameObject coin = Slot("CoinObjects");
        // Four quick coins are followed by a 0.45 s gap, which is longer than the 0.4 s streak
        // window. So the fifth coin restarts the streak at 1, with 5 coins in all.
        for (int i = 0; i < 4; i++)
            Play.Put(coin, -0.5f, Play.CatY);
        Host.Run(0.45f, Play.Frame);
        Play.Put(coin, -0.5f, Play.CatY);
        Assert.Equal(5, UserManager.Shared.GameCoin);
        Assert.Equal(1, UserManager.Shared.CoinStack);
        // Four more quick coins take the streak to 5, which pays 5 extra coins: 5 + 4 + 5 = 14.
        // The streak then resets to 0.
        for (int i = 0; i < 4; i++)
            Play.Put(coin, -0.5f, Play.CatY);
        Assert.Equal(14, UserManager.Shared.GameCoin);
        Assert.Equal(14, UserManager.Shared.CoinCount);
        Assert.Equal(0, UserManager.Shared.CoinStack);
    }

    [Fact]
    public void BeerTiltsTheCameraAndPlaysTheAlcoholMusicOnceUntilTheTiltEnds()
    {
        Still();
        MenuStageWobble camera = Play.Get<MenuStageWobble>("Main Camera");
        SoundManager sound = SoundManager.Shared;
        GameObject beer = Slot("BeerObject");
        Play.Put(beer, -0.5f, Play.CatY);
        Assert.True(camera.RotateState);
        // The beer switches the music to the second clip.
        Assert.Same(sound.BGM_Sound[1], sound.BGM_Source.clip);
        Host.Run(2f, Play.Frame);
        // A second beer during the tilt must not restart the music. 5.5 s after the first beer the
        // camera is still tilting, and the tilt must end within ArrTPattern[0] - 3 more seconds.
        Play.Put(beer, -0.5f, Play.CatY);
        Host.Run(3.5f, Play.Frame);
        Assert.True(camera.RotateState);
        Assert.Same(sound.BGM_Sound[1], sound.BGM_Source.clip);
        Assert.True(Play.Until(() => !camera.RotateState, camera.ArrTPattern[0] - 3f));
        Assert.Same(sound.BGM_Sound[0], sound.BGM_Source.clip);
        // After the tilt ends the main clip is back, and a new beer switches the music again.
        Play.Put(beer, -0.5f, Play.CatY);
        Assert.Same(sound.BGM_Sound[1], sound.BGM_Source.clip);
        Play.NoExceptions();
    }

    [Fact]
    public void ABlockHitStopsTheRunAndSevenTenthsOfASecondLaterTheFishComes()
    {
        InGameState state = Still();
        Play.Put(Slot("LBlockObjects"), -0.97f, Play.CatY);
        Assert.Equal(InGameState.GameState.E_GAME_STOP, state.eGameState);
        // A tap while stopped does not move the cat, which stays in the left lane.
        Host.Tap();
        Host.Run(0.65f, Play.Frame);
        Assert.Equal(InGameCat.CatPosition.E_CAT_LEFT, Play.Get<InGameCat>("Cat").eCatPosition);
        Assert.Equal(InGameState.GameState.E_GAME_STOP, state.eGameState);
        // The fish state comes between 0.65 s and 0.75 s after the hit.
        Assert.True(Play.Until(() => state.eGameState == InGameState.GameState.E_GAME_FISH, 0.1f));
        Host.Run(0.5f, Play.Frame);
        // With a score of zero, no continue is offered.
        Assert.False(state.Continue.activeSelf);
        Play.NoExceptions();
    }

    static InGameState.GameState AfterAHit(int score, float bonus, int continued)
    {
        InGameState state = Still();
        Play.Get<InGameScore>("ScoreManager").GameScore = score;
        // RealScore counts toward the continue threshold together with GameScore.
        UserManager.Shared.RealScore = bonus;
        UserManager.Shared.ContinuedCount = continued;
        Play.Put(Slot("LBlockObjects"), -0.97f, Play.CatY);
        Host.Run(0.8f, Play.Frame);
        return state.eGameState;
    }

    [Fact]
    public void AContinueIsOfferedOnlyAboveAThousandWithFewerThanThreeContinues()
    {
        // A continue needs the score plus bonus to exceed 1000 and fewer than three continues so
        // far. So 1001 and 991 + 10 pass, exactly 1000 fails, and 5000 fails with three continues.
        Assert.Equal(InGameState.GameState.E_GAME_CONTINUE, AfterAHit(1001, 0f, 0));
        Assert.Equal(InGameState.GameState.E_GAME_CONTINUE, AfterAHit(991, 10f, 2));
        Assert.Equal(InGameState.GameState.E_GAME_FISH, AfterAHit(1000, 0f, 0));
        Assert.Equal(InGameState.GameState.E_GAME_FISH, AfterAHit(5000, 0f, 3));
    }

    [Fact]
    public void ADeathOnTheFirstBlockCountsAConsecutiveDeathAndAnyOtherBlockResetsIt()
    {
        for (int run = 1; run <= 3; run++)
        {
            // Runs 2 and 3 keep the save, so the count carries over. Deaths on FirstBlock give 1
            // and then 2, and a death on any other block resets the count to 0.
            Still(run > 1);
            GameObject block = Slot("LBlockObjects");
            block.name = run < 3 ? "FirstBlock" : "4";
            Play.Put(block, -0.97f, Play.CatY);
            Assert.Equal(run < 3 ? run : 0, GameDataManager.Shared.GetconDeadCount());
        }
    }
}
