/*
 * Loads game tables from three CSV text assets into dictionaries and a stage list, and wraps a
 * save table with typed getters and setters. In Awake, the first instance survives scene loads,
 * becomes Shared and parses the tables, then has GLManager set up its save keys and load saved
 * data; any later copy destroys itself. Setters write a string into a row of
 * GLManager.saveDataTableList and save at once, and getters convert it back. Stage methods step
 * through stageList and draw random pattern sequences, which GetPattern turns into lists of
 * BlockLine pairs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// One row of a pattern, read from a pair of adjacent CSV columns as left and right values.
/// </summary>
public struct BlockLine
{
    public int left;
    public int right;
    public BlockLine(int _left, int _right)
    {
        this.left = _left;
        this.right = _right;
    }
}

public struct StageData
{
    public float speed;
    /// <summary>
    /// Maps each sequence key from the stage table's header column to the pattern ids listed in
    /// this stage's cell.
    /// </summary>
    public Dictionary<int, List<int>> patternSeq;

    public StageData(float _speed)
    {
        this.speed = _speed;
        this.patternSeq = new Dictionary<int, List<int>>();
    }

    /// <summary>
    /// Needs a non-empty patternSeq, since with no keys index 0 points past an empty array. Keys
    /// are copied to an array because a Dictionary can't be indexed by position.
    /// </summary>
    public List<int> GetRandomPattern()
    {
        int index = UnityEngine.Random.Range(0, this.patternSeq.Count);

        int[] keys = new int[this.patternSeq.Count];

        this.patternSeq.Keys.CopyTo(keys, 0);

        return this.patternSeq[keys[index]];
    }
}

public class GameDataManager : MonoBehaviour {

    public static GameDataManager Shared = null;

    public Dictionary<string, string> configDic = new Dictionary<string, string>();
    public Dictionary<int, List<BlockLine>> patternDic = new Dictionary<int, List<BlockLine>>();
    public Dictionary<int, List<BlockLine>> feverPatternDic = new Dictionary<int, List<BlockLine>>();
    public List<StageData> stageList = new List<StageData>();

    [HideInInspector]
    public bool RunTimeFirst;
    public bool UserRestart;
    public bool LastStage = false;

    //텍스트 파일 대입
    public TextAsset configTextData;
    public TextAsset patternTextData;
    public TextAsset stageTextData;

	// Use this for initialization
	void Awake () 
    {
        if (Shared == null)
        {
            DontDestroyOnLoad(this.gameObject);
            Shared = this;

            initData();
            GLManager.InitializeSaveKeyList();
            GLManager.LoadAllData();
        }
        else if (Shared != this)
        {
            // A second manager, for example one placed in a scene loaded later, removes its whole
            // GameObject.
            Destroy(this.gameObject);
        }
        
	}
	
	void Start () {
	}

    //<Summary>
    //코인 갯수 저장
    //<Summary>
    public void SetCoin(int coin)
    {
        // Values are stored as strings, so the count is concatenated onto an empty string and read
        // back with Convert.ToInt32.
        GLManager.saveDataTableList[1]["saveValue"] = string.Empty + coin;
        GLManager.SaveData();
    }

    //<Summary>
    //코인 갯수 반환
    //<Summary>
    public int GetCoin()
    {
        int coin = Convert.ToInt32(GLManager.saveDataTableList[1]["saveValue"]);
        return coin;
    }

    //<Summary>
    //최고 점수 저장
    //<Summary>
    public void SetBestScore(int bestScore)
    {
        GLManager.saveDataTableList[0]["saveValue"] = string.Empty + bestScore;
        GLManager.SaveData();
    }

    //<Summary>
    //최고 점수 반환
    //<Summary>
    public int GetBestScore()
    {
        int bestScore = Convert.ToInt32(GLManager.saveDataTableList[0]["saveValue"]);
        return bestScore;
    }

    //<Summary>
    //배경음 활성화 유무 저장
    //<Summary>
    public void SetEnableBGM(bool enable)
    {
        GLManager.saveDataTableList[2]["saveValue"] = enable ? "On" : "Off";
        GLManager.SaveData();
    }

    //<Summary>
    //효과음 활성화 유무 저장
    //<Summary>
    public void SetEnableSFX(bool enable)
    {
        GLManager.saveDataTableList[3]["saveValue"] = enable ? "On" : "Off";
        GLManager.SaveData();
    }

    public void SetEnableRate(bool enable)
    {
        GLManager.saveDataTableList[4]["saveValue"] = enable ? "On" : "Off";
        GLManager.SaveData();
    }

    public void DeadCountPlus()
    {
        // Reads, increments and writes back the count in row 5, then saves the table, so a stored
        // "4" becomes "5". RecordCountPlus and conDeadCountPlus do the same with rows 8 and 6.
        int DeadCount = Convert.ToInt32(GLManager.saveDataTableList[5]["saveValue"]);
        DeadCount++;
        GLManager.saveDataTableList[5]["saveValue"] = string.Empty + DeadCount;
        UnityEngine.Debug.Log(DeadCount);

        GLManager.SaveData();
    }

    public int GetDeadCount()
    {
        int DeadCount = Convert.ToInt32(GLManager.saveDataTableList[5]["saveValue"]);
        return DeadCount;
    }

    public void RecordCountPlus()
    {
        int RecordCount = Convert.ToInt32(GLManager.saveDataTableList[8]["saveValue"]);
        RecordCount++;
        GLManager.saveDataTableList[8]["saveValue"] = string.Empty + RecordCount;
        UnityEngine.Debug.Log(RecordCount);

        GLManager.SaveData();
    }

    public int GetRecordCount()
    {
        int RecordCount = Convert.ToInt32(GLManager.saveDataTableList[8]["saveValue"]);
        return RecordCount;
    }

    //연속 죽음수
    public void conDeadCountPlus()
    {
        int DeadCount = Convert.ToInt32(GLManager.saveDataTableList[6]["saveValue"]);
        DeadCount++;
        GLManager.saveDataTableList[6]["saveValue"] = string.Empty + DeadCount;
        UnityEngine.Debug.Log(DeadCount);

        GLManager.SaveData();
    }

    public int GetconDeadCount()
    {
        int DeadCount = Convert.ToInt32(GLManager.saveDataTableList[6]["saveValue"]);
        return DeadCount;
    }

    public void ResetconDeadCount()
    {
        // Writing the string "0" makes the next conDeadCountPlus store "1".
        GLManager.saveDataTableList[6]["saveValue"] = "0";

        GLManager.SaveData();
    }

    //<Summary>
    //배경음 활성화 유무 반환
    //<Summary>
    public bool isEnableBGM()
    {
        string enable = (string)GLManager.saveDataTableList[2]["saveValue"];
        // Any stored value other than exactly "On" reads as disabled.
        return enable == "On" ? true : false;
    }

    //<Summary>
    //효과음 활성화 유무 반환
    //<Summary>
    public bool isEnableSFX()
    {
        string enable = (string)GLManager.saveDataTableList[3]["saveValue"];
        return enable == "On" ? true : false;
    }


    public bool isEnableRate()
    {
        string enable = (string)GLManager.saveDataTableList[4]["saveValue"];
        return enable == "On" ? true : false;
    }


    //<Summary>
    //데이터 초기화
    //<Summary>
    void initData()
    {
        //테이블의 설정값 초기화
        if (configTextData)
        {
            string[,] grid = CSVReader.SplitCsvGrid(configTextData.text);

            // Config entries pair a key in the grid's first column with a value in its second. The
            // loop stops one short of the grid's second dimension and skips entries where either
            // cell is null. Dictionary.Add throws on a repeated key.
            for (int i = 0; i < grid.GetLength(1) - 1; i++)
            {
                bool noKey = grid[0, i] == null;
                bool noValue = grid[1, i] == null;

                if (!noKey && !noValue)
                    configDic.Add(grid[0, i], grid[1, i]);
            }
        }

        //테이블의 패턴 초기화
        if (patternTextData)
        {
            string[,] grid = CSVReader.SplitCsvGrid(patternTextData.text);

            // Each pattern takes two columns, left then right, so i steps by 2, and the bound
            // stops before the last two columns.
            for(int i = 0; i < grid.GetLength(0)-2; i+=2)
            {
                // The header text from its fifth character onward must parse as an int, and that
                // number is the pattern id, so a remainder of "7" gives id 7 and "-7" gives id -7.
                int key = Convert.ToInt32(grid[i, 0].Substring(4));

                patternDic[key] = new List<BlockLine>();

                // There is no upper bound: rows are read until either column has a null cell,
                // which ends the pattern.
                for (int j = 1; ; j++)
                {
                    bool left = grid[i, j] == null;
                    bool right = grid[i + 1, j] == null;

                    if (left == true || right == true)
                        break;
                    
                    int l = Convert.ToInt32(grid[i, j]);
                    int r = Convert.ToInt32(grid[i + 1, j]);

                    // For example, cells 2 and 5 in one row add BlockLine(2, 5).
                    patternDic[key].Add(new BlockLine(l, r));
                }
            }
        }

        //테이블의 스테이지 초기화
        if (stageTextData)
        {
            string[,] grid = CSVReader.SplitCsvGrid(stageTextData.text);

            // Each row from 1 is a stage. Column 0 holds its speed, and columns 1 up to but not
            // including the last hold comma-separated pattern id lists.
            for (int j = 1; j < grid.GetLength(1)-1; j++)
            {
                float speed = Convert.ToSingle(grid[0, j]);
                StageData sd = new StageData(speed);

                for (int k = 1; k < grid.GetLength(0)-1; k ++)
                {
                    //load key of dictionary
                    string names = grid[k, 0];
                    // The sequence key is the header text after its first seven characters, parsed
                    // as an int.
                    int key = Convert.ToInt32(names.Substring(7));

                    //value values -> so you should separte from ','
                    string patternNumbers = grid[k, j];

                    // A cell such as "3,-3,8" becomes the list 3, -3, 8.
                    string[] patternList = patternNumbers.Split(',');

                    sd.patternSeq[key] = new List<int>();
                    foreach (string pn in patternList)   
                    {
                        int patternKey = Convert.ToInt32(pn);
                        sd.patternSeq[key].Add(patternKey);
                    }
                }

                stageList.Add(sd);
            }
        }
    }

    //<Summary>
    //config.txt 게임 기본값 설정
    //<Summary>
    public string GetConfigValue(string key)
    {
        // Returns null for a missing key, and callers that pass the result to Convert.ToInt32 or
        // Convert.ToSingle then get 0.
        if (configDic.ContainsKey(key))
        {
            return configDic[key];
        }
        return null;
    }

    //<Summary>
    //해당 스테이지의 패턴 목록 반환
    //<Summary>
    public List<int> GetRandomPatternSeqByStage(StageData stageData)
    {
        // StageData is a struct, so IndexOf matches by value: equal speed and the same patternSeq
        // dictionary reference.
        int stageIndex = stageList.IndexOf(stageData);

        // Once GetNextStage has run past the last stage, the sequence is drawn from a random stage
        // with index 32 up to the last, because Random.Range excludes the upper int bound.
        if (LastStage)
            stageIndex = UnityEngine.Random.Range(32, stageList.Count);

        Debug.Log(stageIndex);
        return stageList[stageIndex].GetRandomPattern();
    }

    void Swap(ref int a, ref int b)
    {
        int temp = a;
        a = b;
        b = temp;
    }

    //<Summary>
    //해당 패턴의 Id 반환
    //<Summary>
    public List<BlockLine> GetPattern(int id)
    {
        List<BlockLine> pattern = null;

        if (patternDic.ContainsKey(id))
        {
            // Copies the stored list so the mirroring below leaves patternDic unchanged.
            pattern = new List<BlockLine>(patternDic[id]);

            // A negative id returns the pattern mirrored, so BlockLine(2, 5) becomes (5, 2). Each
            // struct element is copied out, swapped and written back, because a list indexer can't
            // be passed by ref.
            if (id < 0)
            {
                //Swap
                for (int i = 0; i < pattern.Count; i++)
                {
                    BlockLine bt = pattern[i];
                    Swap(ref bt.left, ref bt.right);
                    pattern[i] = bt;
                }
            }
        }

        return pattern;
    }

    /// <summary>
    /// Follows the same copy and mirror rules as GetPattern, applied to feverPatternDic, and
    /// returns null for an unknown id.
    /// </summary>
    public List<BlockLine> GetFeverPattern(int id)
    {
        List<BlockLine> pattern = null;

        if (feverPatternDic.ContainsKey(id))
        {
            pattern = new List<BlockLine>(feverPatternDic[id]);

            if (id < 0)
            {
                //Swap
                for (int i = 0; i < pattern.Count; i++)
                {
                    BlockLine bt = pattern[i];
                    Swap(ref bt.left, ref bt.right);
                    pattern[i] = bt;
                }
            }
        }

        return pattern;
    }

    //<Summary>
    //가장 빠른 스테이지의 배율 반환
    //<Summary>
    public double GetMaxMoveSpeed()
    {
        // Starts from the first stage's speed when the list is non-empty. Speeds 1.0, 1.5 and 1.2
        // give 1.5, and an empty list gives 0.
        double maxSpeed = 0;

        if (stageList.Count > 0)
            maxSpeed = stageList[0].speed;

        foreach (StageData sd in stageList)
        {
            double speed = sd.speed;
            if (maxSpeed < speed)
            {
                maxSpeed = speed;
            }
        }

        return maxSpeed;
    }

    //<Summary>
    //가장 느린 스테이지의 배율 반환
    //<Summary>
    public double GetMinMoveSpeed()
    {
        // With speeds 1.0, 1.5 and 1.2 this gives 1.0. An empty list gives 0.
        double minSpeed = 0;

        if (stageList.Count > 0)
            minSpeed = stageList[0].speed;

        foreach (StageData sd in stageList)
        {
            double speed = sd.speed;
            if (minSpeed > speed)
            {
                minSpeed = speed;
            }
        }

        return minSpeed;
    }

    //<Summary>
    //첫 번째 스테이지 반환
    //<Summary>
    public StageData GetFirstStage()
    {
        // Requires at least one loaded stage; an empty stageList throws
        // ArgumentOutOfRangeException.
        return stageList[0];
    }

    //<Summary>
    //마지막 스테이지 반환
    //<Summary>
    public StageData GetLastStage()
    {
        return stageList[stageList.Count-1];
    }

    //<Summary>
    //다음 스테이지 반환
    //<Summary>
    public StageData GetNextStage(StageData stageData)
    {
        // An unknown stage gives IndexOf -1, so index becomes 0 and the first stage is returned.
        // From the last stage, for example the third of three, index 3 is past the end. LastStage
        // is then set and the same stage comes back. A new run clears LastStage (InGameState.Start).
        int index = stageList.IndexOf(stageData)+1;
        if (stageList.Count <= index)
        {
            LastStage = true;
            return stageData;
        }


        return stageList[index];
    }

    public float GetSpacePerBlock()
    {
        // A missing spacePerBlock entry yields null, which Convert.ToSingle turns into 0.
        float spacePerBlock = Convert.ToSingle(GetConfigValue("spacePerBlock"));

        return spacePerBlock;
    }

}
