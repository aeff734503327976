using UnityEngine;
using Xunit;

public class PlayTests
{
    const float CatY = -1.21f;

    /// <summary>
    /// Normal play with the scroll stopped, so only the pieces a test places reach the cat; a
    /// fresh launch, or one that keeps the save.
    /// </summary>
    static InGameState Still(bool keepSave = false)
    {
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
        InGameState state = Play.State;
        Assert.True(Play.Until(() => state.eGameState == InGameState.GameState.E_GAME_NORMAL, 10f));
        state.NormalSpeed = 0f;
        state.scrollManager.scrollSpeed = 0f;
        return state;
    }

    /// <summary>
    /// A free slot of the pool, or its last one when the stage has taken them all.
    /// </summary>
    static GameObject Slot(string pool)
    {
        InGameCollectionBlock blocks = Play.Get<InGameCollectionBlock>(pool);
        return blocks.GetNoCreatedBlock() ?? blocks.Blocks[blocks.Blocks.Length - 1];
    }

    /// <summary>
    /// Places the piece at x, y as a fresh arrival: off for a frame, then on for its trigger.
    /// </summary>
    static void Put(GameObject piece, float x, float y)
    {
        piece.SetActive(false);
        Host.Frame(Play.Frame);
        piece.transform.position = new Vector3(x, y, 0f);
        piece.SetActive(true);
        Host.Frame(Play.Frame);
    }

    [Fact]
    public void ATapSwitchesLaneAndATapWithABlockInFrontAddsTheComboBonus()
    {
        InGameState state = Still();
        InGameCat cat = Play.Get<InGameCat>("Cat");
        Host.Tap();
        Host.Run(0.05f, Play.Frame);
        Assert.Equal(InGameCat.CatPosition.E_CAT_RIGHT, cat.eCatPosition);
        Assert.Equal(0.32f, cat.transform.position.x, 3);
        Assert.Equal(0, UserManager.Shared.BonusScore);

        Put(Slot("RBlockObjects"), 1.092f, -0.3f);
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
        Put(Slot("CoinObjects"), -0.5f, CatY);
        Assert.Equal(1, UserManager.Shared.GameCoin);
        Assert.Equal(1, UserManager.Shared.CoinCount);
        Put(Slot("FoodObjects"), -0.55f, CatY);
        Assert.Equal(100, score.GameScore);
        Put(Slot("BeerObject"), -0.5f, CatY);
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
        for (int i = 0; i < 4; i++)
            Put(coin, -0.5f, CatY);
        Host.Run(0.45f, Play.Frame);
        Put(coin, -0.5f, CatY);
        Assert.Equal(5, UserManager.Shared.GameCoin);
        Assert.Equal(1, UserManager.Shared.CoinStack);
        for (int i = 0; i < 4; i++)
            Put(coin, -0.5f, CatY);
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
        Put(beer, -0.5f, CatY);
        Assert.True(camera.RotateState);
        Assert.Same(sound.BGM_Sound[1], sound.BGM_Source.clip);
        Host.Run(2f, Play.Frame);
        Put(beer, -0.5f, CatY);
        Host.Run(3.5f, Play.Frame);
        Assert.True(camera.RotateState);
        Assert.Same(sound.BGM_Sound[1], sound.BGM_Source.clip);
        Assert.True(Play.Until(() => !camera.RotateState, camera.ArrTPattern[0] - 3f));
        Assert.Same(sound.BGM_Sound[0], sound.BGM_Source.clip);
        Put(beer, -0.5f, CatY);
        Assert.Same(sound.BGM_Sound[1], sound.BGM_Source.clip);
        Play.NoExceptions();
    }

    [Fact]
    public void ABlockHitStopsTheRunAndSevenTenthsOfASecondLaterTheFishComes()
    {
        InGameState state = Still();
        Put(Slot("LBlockObjects"), -0.97f, CatY);
        Assert.Equal(InGameState.GameState.E_GAME_STOP, state.eGameState);
        Host.Tap();
        Host.Run(0.65f, Play.Frame);
        Assert.Equal(InGameCat.CatPosition.E_CAT_LEFT, Play.Get<InGameCat>("Cat").eCatPosition);
        Assert.Equal(InGameState.GameState.E_GAME_STOP, state.eGameState);
        Assert.True(Play.Until(() => state.eGameState == InGameState.GameState.E_GAME_FISH, 0.1f));
        Host.Run(0.5f, Play.Frame);
        Assert.False(state.Continue.activeSelf);
        Play.NoExceptions();
    }

    static InGameState.GameState AfterAHit(int score, float bonus, int continued)
    {
        InGameState state = Still();
        Play.Get<InGameScore>("ScoreManager").GameScore = score;
        UserManager.Shared.RealScore = bonus;
        UserManager.Shared.ContinuedCount = continued;
        Put(Slot("LBlockObjects"), -0.97f, CatY);
        Host.Run(0.8f, Play.Frame);
        return state.eGameState;
    }

    [Fact]
    public void AContinueIsOfferedOnlyAboveAThousandWithFewerThanThreeContinues()
    {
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
            Still(run > 1);
            GameObject block = Slot("LBlockObjects");
            block.name = run < 3 ? "FirstBlock" : "4";
            Put(block, -0.97f, CatY);
            Assert.Equal(run < 3 ? run : 0, GameDataManager.Shared.GetconDeadCount());
        }
    }
}
