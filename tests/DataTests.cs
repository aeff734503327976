/*
 * Checks GameDataManager's stage and pattern tables, its pattern lookup for negative ids, the CSV
 * grid reader, and the tab-separated save that is rewritten on every change and read back on
 * relaunch.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class DataTests
{
    const string Header = "saveID\tsaveName\tsaveValue";

    /// <summary>
    /// Pairs the codes into BlockLine rows, so Rows(0, 9, 9, 1) gives (0, 9) then (9, 1); integer
    /// division drops a lone trailing code.
    /// </summary>
    static BlockLine[] Rows(params int[] codes)
    {
        BlockLine[] rows = new BlockLine[codes.Length / 2];
        for (int i = 0; i < rows.Length; i++)
            rows[i] = new BlockLine(codes[2 * i], codes[2 * i + 1]);
        return rows;
    }

    static string SavedRow(int id)
    {
        // The tab after the id keeps id 1 from matching a row whose id only starts with 1; First
        // throws when no row matches.
        return Play.Saved().Split('\n').First(line => line.StartsWith(id + "\t"));
    }

    [Fact]
    public void TablesGiveStageSpeedsPatternsAndTheNextAndLastStage()
    {
        Play.Launch();
        GameDataManager data = GameDataManager.Shared;
        Assert.Equal(36, data.stageList.Count);
        Assert.Equal(1.0f, data.GetFirstStage().speed);
        Assert.Equal(1.05f, data.stageList[1].speed);
        Assert.Equal(2.75f, data.GetLastStage().speed);
        Assert.Equal(2.75, data.GetMaxMoveSpeed(), 5);
        Assert.Equal(1.0, data.GetMinMoveSpeed(), 5);
        Assert.Equal(1.5f, data.GetSpacePerBlock());
        Assert.Equal(new[] { 1, 4, 3 }, data.GetFirstStage().patternSeq[1]);
        Assert.Equal(Rows(0, 9, 9, 1, 9, 0, 1, 9), data.GetPattern(1));
        Assert.Null(data.GetPattern(-1));
        Assert.Null(data.GetPattern(99));

        StageData next = data.GetNextStage(data.GetFirstStage());
        Assert.Same(data.stageList[1].patternSeq, next.patternSeq);
        Assert.Contains(data.GetRandomPatternSeqByStage(data.stageList[5]), data.stageList[5].patternSeq.Values);
        Assert.False(data.LastStage);

        // Past the last stage, GetNextStage gives the last stage's sequences again and sets
        // LastStage.
        StageData last = data.GetLastStage();
        Assert.Same(last.patternSeq, data.GetNextStage(last).patternSeq);
        Assert.True(data.LastStage);
        // Past the last stage a sequence comes from a random stage from index 32 on.
        HashSet<List<int>> late = new HashSet<List<int>>(data.stageList.Skip(32).SelectMany(s => s.patternSeq.Values));
        // The set compares lists by reference, so every draw must be one of the very lists stored
        // in stages 32 to 35.
        for (int i = 0; i < 40; i++)
            Assert.Contains(data.GetRandomPatternSeqByStage(data.GetFirstStage()), late);
        Play.NoExceptions();
    }

    [Fact]
    public void NegativePatternIdThatIsAKeyComesBackSwappedAndTheStoredPatternStays()
    {
        Play.Launch();
        Host.Reset();
        GameDataManager data = null;
        Host.Build(() =>
        {
            data = new GameObject("GameDataManager").AddComponent<GameDataManager>();
            // Each id in the header owns two columns, holding a code pair on each data line, so
            // the stored rows for -5 are (1, 0) and (3, 9).
            data.patternTextData = new TextAsset("PTN_5,PTN_5,PTN_-5,PTN_-5\n1,0,1,0\n3,9,3,9");
        });
        Assert.Same(data, GameDataManager.Shared);
        // GetPattern(-5) swaps each pair, and does so again on a second call, while patternDic[-5]
        // keeps the original order, so the swap leaves the stored rows alone. -7 is no key and
        // gives null.
        Assert.Equal(Rows(0, 1, 9, 3), data.GetPattern(-5));
        Assert.Equal(Rows(0, 1, 9, 3), data.GetPattern(-5));
        Assert.Equal(Rows(1, 0, 3, 9), data.patternDic[-5]);
        Assert.Equal(Rows(1, 0, 3, 9), data.GetPattern(5));
        Assert.Null(data.GetPattern(-7));
    }

    [Fact]
    public void CsvGridReadsQuotedFieldsDoubledQuotesEmptyFieldsAndKeepsASpareColumnAndRow()
    {
        // The grid is indexed [column, line] and holds one spare column and one spare row, so
        // three lines of at most three fields give 4 by 4.
        string[,] grid = CSVReader.SplitCsvGrid("a,\"b,c\",\"say \"\"hi\"\"\"\n,x\nlast");
        Assert.Equal(4, grid.GetLength(0));
        Assert.Equal(4, grid.GetLength(1));
        Assert.Equal("a", grid[0, 0]);
        Assert.Equal("b,c", grid[1, 0]);
        // Doubled quotes inside a quoted field become one quote. A field left empty before a comma
        // is an empty string, while a field a line never reaches stays null.
        Assert.Equal("say \"hi\"", grid[2, 0]);
        Assert.Equal("", grid[0, 1]);
        Assert.Equal("x", grid[1, 1]);
        Assert.Null(grid[2, 1]);
        Assert.Equal("last", grid[0, 2]);
        Assert.Null(grid[3, 0]);
        Assert.Null(grid[0, 3]);
    }

    [Fact]
    public void SaveFileIsWrittenOnEachChangeAndReadBackOnTheNextLaunch()
    {
        Play.Launch();
        Assert.Equal(((TextAsset)Resources.Load("DataStorage/SaveData")).text, Play.Saved());
        GameDataManager data = GameDataManager.Shared;

        // Each setter rewrites the file, so each row can be checked at once. Rows are id, name and
        // value joined by tabs, with On or Off for flags.
        data.SetBestScore(321);
        Assert.Equal("0\tBestScore\t321", SavedRow(0));
        data.SetCoin(45);
        Assert.Equal("1\tCoin\t45", SavedRow(1));
        data.SetEnableBGM(false);
        Assert.Equal("2\tBGM\tOff", SavedRow(2));
        data.SetEnableSFX(false);
        Assert.Equal("3\tSFX\tOff", SavedRow(3));
        data.SetEnableRate(true);
        Assert.Equal("4\tRate\tOn", SavedRow(4));
        data.DeadCountPlus();
        Assert.Equal("5\tDeadCount\t1", SavedRow(5));
        data.conDeadCountPlus();
        data.conDeadCountPlus();
        Assert.Equal("6\tConDeadCount\t2", SavedRow(6));
        data.RecordCountPlus();
        Assert.Equal("8\tRecordCount\t1", SavedRow(8));
        // A reset to 0 followed by one more increment leaves 1, the count expected after relaunch.
        data.ResetconDeadCount();
        Assert.Equal("6\tConDeadCount\t0", SavedRow(6));
        data.conDeadCountPlus();

        Play.Relaunch();
        data = GameDataManager.Shared;
        Assert.Equal(321, data.GetBestScore());
        Assert.Equal(45, data.GetCoin());
        Assert.False(data.isEnableBGM());
        Assert.False(data.isEnableSFX());
        Assert.True(data.isEnableRate());
        Assert.Equal(1, data.GetDeadCount());
        Assert.Equal(1, data.GetconDeadCount());
        Assert.Equal(1, data.GetRecordCount());
        Play.NoExceptions();
    }

    [Fact]
    public void SaveFileSkipsLinesBeforeTheHeaderAndDropsCellsPastTheLastColumn()
    {
        string root = Play.Launch();
        string rows = "\n2\tBGM\tOff\n3\tSFX\tOn\n4\tRate\tOff\n5\tDeadCount\t3\n6\tConDeadCount\t0\n7\tPlayCount\t0\n8\tRecordCount\t0";
        // Lines before the header and the stray fourth cell on the BestScore row are ignored on
        // reading. Both are gone after the next write, which starts at the header.
        File.WriteAllText(Path.Combine(root, "PDSaveData.pdd"),
            "save file\nversion\t2\n" + Header + "\n0\tBestScore\t77\tstray\n1\tCoin\t5" + rows);
        Play.Relaunch();
        GameDataManager data = GameDataManager.Shared;
        Assert.Equal(77, data.GetBestScore());
        Assert.Equal(5, data.GetCoin());
        Assert.False(data.isEnableBGM());
        Assert.Equal(3, data.GetDeadCount());

        data.SetCoin(6);
        Assert.Equal(Header + "\n0\tBestScore\t77\n1\tCoin\t6" + rows, Play.Saved());
        Play.NoExceptions();
    }
}
