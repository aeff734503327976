/*
 * Follows a run from the title: the intro after Start, a restart from the game over, the stage
 * sequences laid while the title is showing, and the block pool those sequences fill. StageIndex
 * gives the current stage's position in GameDataManager's stage list. The background music pitch
 * is checked to rise by 0.02 per stage. The last test builds a bare scroll manager and pool by
 * hand to exercise slot handling on its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests
{
    static InGameCollectionBlock Pool(string name)
    {
        return GameObject.Find(name).GetComponent<InGameCollectionBlock>();
    }

    static int StageIndex()
    {
        return GameDataManager.Shared.stageList.IndexOf(Play.State.Stage);
    }

    [Fact]
    public void StartLeadsThroughTheDonutAndCatIntroIntoNormalPlay()
    {
        Play.Title();
        GameObject donut = Host.Named("Donut");
        Assert.False(donut.activeSelf);
        Play.Click("Start");
        Assert.Equal(InGameState.GameState.E_GAME_INTRO, Play.State.eGameState);
        Assert.True(MenuBar.Instance.GameStarted);
        // Start's collider is disabled once the intro begins.
        Assert.False(Host.Named("Start").GetComponent<BoxCollider>().enabled);

        // The intro shows the donut rising above -1.3, then the cat birth, then the cat intro
        // animation, each within its own time limit. Normal play follows with the cat running.
        Assert.True(Play.Until(() => donut.activeSelf && donut.transform.position.y > -1.3f, 3f));
        Animator catAni = Host.Named("CatAni").GetComponent<Animator>();
        Assert.True(Play.Until(() => catAni.GetCurrentAnimatorStateInfo(0).IsName("CatBirth"), 2f));
        Animator catIntro = Host.Named("Cat").GetComponent<Animator>();
        Assert.True(Play.Until(() => catIntro.GetCurrentAnimatorStateInfo(0).IsName("CatIntro"), 2f));
        Assert.Equal(InGameState.GameState.E_GAME_INTRO, Play.State.eGameState);
        Assert.True(Play.Until(() => Play.State.eGameState == InGameState.GameState.E_GAME_NORMAL, 2f));
        Assert.False(catIntro.enabled);
        Assert.True(catAni.GetCurrentAnimatorStateInfo(0).IsName("CatRun"));
        Play.NoExceptions();
    }

    [Fact]
    public void GoStartAfterAGameOverRestartsStraightIntoTheIntro()
    {
        // Forcing the fish state and marking the last stage leads to the game over in RecordScene.
        Play.Normal().eGameState = InGameState.GameState.E_GAME_FISH;
        GameDataManager data = GameDataManager.Shared;
        data.GetNextStage(data.GetLastStage());
        Assert.True(data.LastStage);
        Assert.True(Play.Until(() => Play.State.eGameState == InGameState.GameState.E_GAME_OVER && GameObject.Find("GoStart") != null, 10f));
        Assert.Equal("RecordScene", Application.loadedLevelName);
        Host.Run(0.2f, Play.Frame);
        Play.Click("GoStart");
        // GoStart sets UserRestart. The reload skips the title and goes straight to the intro,
        // clears both flags, hides Start and Logo, and leaves no Buttons object.
        Assert.True(GameDataManager.Shared.UserRestart);

        Assert.True(Play.Until(() => Application.loadedLevelName == "TestScene" && Play.State.eGameState == InGameState.GameState.E_GAME_INTRO, 10f));
        Assert.False(data.UserRestart || data.LastStage);
        Assert.True(MenuBar.Instance.GameStarted);
        Assert.False(Host.Named("Start").activeSelf);
        Assert.False(Host.Named("Logo").activeSelf);
        Assert.Null(Host.Named("Buttons"));
        Assert.True(Play.Until(() => Play.State.eGameState == InGameState.GameState.E_GAME_NORMAL, 10f));
        Play.NoExceptions();
    }

    [Fact]
    public void NormalPlayScrollsScoresAndLaysTheStageSequencesIntoThePools()
    {
        Play.Title();
        InGameCollectionBlock left = Pool("LBlockObjects"), right = Pool("RBlockObjects");
        InGameCollectionBlock coins = Pool("CoinObjects"), food = Pool("FoodObjects"), tutorial = Pool("TutorialObject");
        AudioSource bgm = SoundManager.Shared.BGM_Source;
        // Stages already advance while the title is showing, and the pitch is 1 + 0.02 times the
        // stage index.
        Assert.Equal(0, StageIndex());
        Assert.Equal(1f, bgm.pitch);

        // The first sequence: each line of its patterns into the pools, a marker under each branch.
        Assert.True(Play.Until(() => StageIndex() == 1, 2f));
        Assert.Equal(1.02f, bgm.pitch, 0.001f);
        GameDataManager data = GameDataManager.Shared;
        // For each pattern sequence of the first stage, its lines are joined and counted: 0 on the
        // left, 0 on the right, 1 on either side and 2 on either side. The counts of the left,
        // right, coin and food pools must match one of these.
        List<string> laid = data.GetFirstStage().patternSeq.Values.Select(seq =>
        {
            BlockLine[] lines = seq.SelectMany(id => data.GetPattern(id)).ToArray();
            Func<int, int> both = code => lines.Count(l => l.left == code) + lines.Count(l => l.right == code);
            return string.Join(" ", lines.Count(l => l.left == 0), lines.Count(l => l.right == 0), both(1), both(2));
        }).ToList();
        Assert.Contains(string.Join(" ", left.Count, right.Count, coins.Count, food.Count), laid);
        // One tutorial marker is laid per block, the first 1.4 below FirstBlock. Later sequences
        // add no markers.
        Assert.Equal(left.Count + right.Count, tutorial.Count);
        GameObject first = Host.Named("FirstBlock");
        Assert.Contains(first, left.Blocks.Concat(right.Blocks));
        Assert.Equal(first.transform.position.y - 1.4f, tutorial.Blocks[0].transform.position.y, 0.001f);
        int markers = tutorial.Count;
        Assert.True(Play.Until(() => StageIndex() == 2, 2f));
        Assert.Equal(1.04f, bgm.pitch, 0.001f);
        Assert.Equal(markers, tutorial.Count);

        // Play: the scroll at NormalSpeed times the stage speed, the score from the distance.
        InGameScore scores = Play.Get<InGameScore>("ScoreManager");
        // A best that cannot be reached keeps the score from passing it early. The cat's collider
        // is turned off so that no block ends the run.
        scores.BestScore = int.MaxValue;
        Play.Click("Start");
        Assert.True(Play.Until(() => Play.State.scrollManager.scrollSpeed == Play.State.NormalSpeed, 10f));
        Host.Named("Cat").GetComponent<BoxCollider2D>().enabled = false;
        int stage = StageIndex();
        int score = UserManager.Shared.GameScore;
        float y = first.transform.position.y;
        Host.Run(0.5f, Play.Frame);
        // Over 0.5 s a piece moves down by NormalSpeed × stage speed × 0.5.
        Assert.Equal(y - Play.State.NormalSpeed * Play.State.Stage.speed * 0.5f, first.transform.position.y, 0.01f);
        Assert.True(UserManager.Shared.GameScore > score);

        // Once branches leave below -6, the next sequence is laid and the stage goes on.
        Assert.True(Play.Until(() => StageIndex() == stage + 1, 10f));
        Assert.Equal(1f + 0.02f * (stage + 1), bgm.pitch, 0.001f);

        // Passing the best once the donut has gone above the screen.
        Assert.True(Play.Until(() => Host.Named("Donut") == null, 10f));
        // Lowering the best to 1 after the donut has gone lets the score pass it. Only the absence
        // of exceptions is checked.
        scores.BestScore = 1;
        Host.Run(1f, Play.Frame);
        Play.NoExceptions();
    }

    [Fact]
    public void PoolHandsOutFreeSlotsInARingFreesThemBelowMinusSixAndGivesNullWhenFull()
    {
        Play.Launch();
        InGameCollectionBlock pool = null;
        // The scroll manager is disabled and starts with an empty list, and all four slots start
        // marked as taken.
        Host.Build(() =>
        {
            scrollManager scroll = new GameObject("ScrollManager").AddComponent<scrollManager>();
            scroll.objectsForScroll = new List<GameObject>();
            scroll.enabled = false;
            pool = new GameObject("Pool").AddComponent<InGameCollectionBlock>();
            pool.Blocks = new GameObject[4];
            for (int i = 0; i < 4; i++)
                pool.Blocks[i] = new GameObject("Block");
            pool.isCreated = new bool[] { true, true, true, true };
        });
        Host.Frame(Play.Frame);
        // After one frame, the pool has registered its blocks with the scroll manager, named them
        // by index, hidden them and freed every slot.
        Assert.Equal(pool.Blocks, scrollManager._shared.objectsForScroll);
        Assert.Equal(new[] { "0", "1", "2", "3" }, pool.Blocks.Select(b => b.name));
        Assert.All(pool.Blocks, b => Assert.False(b.activeSelf));

        // Four requests hand out slots 0 to 3 in order, and a fifth gives null.
        Assert.Equal(pool.Blocks, Enumerable.Range(0, 4).Select(i => pool.GetNoCreatedBlock()));
        Assert.Null(pool.GetNoCreatedBlock());

        // Slot 1 falls below -6 and is freed; the others sit at -6 and stay taken.
        pool.Blocks[1].name = "FirstBlock";
        pool.Blocks[1].transform.position = new Vector3(0f, -6.1f, 0f);
        Host.Run(0.4f, Play.Frame);
        // Only the freed slot is renamed "99", and Count counts the taken slots.
        Assert.Equal(new[] { true, false, true, true }, pool.isCreated);
        Assert.Equal(3, pool.Count);
        Assert.Equal("99", pool.Blocks[1].name);

        // The scan wraps from the end and passes over the taken slot 0.
        Assert.Same(pool.Blocks[1], pool.GetNoCreatedBlock());
        // Index then points just past the slot that was handed out.
        Assert.Equal(2, pool.Index);
        Assert.Null(pool.GetNoCreatedBlock());
        Play.NoExceptions();
    }
}
