/*
 * Keeps the two walls of blocks topped up. Every 0.3 seconds it counts the left and right normal
 * blocks. When fewer than 10 remain and no batch is running, it starts a coroutine that lays out a
 * random sequence of patterns for the stage, line by line. Each line's left and right codes choose
 * which pool supplies that side's block, placed at the respawn height. The respawn marker then
 * moves up by the data's block spacing. isGenerating keeps batches from overlapping, and tutorial
 * blocks are placed only during the first batch.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InGameBlockManager : MonoBehaviour
{
    public InGameCollectionBlock RBlocks;
    public InGameCollectionBlock LBlocks;
    public InGameCollectionBlock Coins;
    public InGameCollectionBlock Food;
    public InGameCollectionBlock Beer;
    public InGameCollectionBlock Tutorial;

    public int blockCount = 0;

    public GameObject itemBlock;
    public List<GameObject> itemBlocks;

    public GameObject upOutside;     // 미생성 공간
    public GameObject bottomOutside;

    /// <summary>
    /// Start finds this marker by tag, and the generator moves it up after every line, so it marks
    /// where the next line goes.
    /// </summary>
    public GameObject respawnArea;  // 라인 생성 기준 - y 값만 사용

    InGameState gameStateMgr;

    scrollManager scrollMgr;

    /// <summary>
    /// Set once a normal block has been named "FirstBlock", so only one block gets that name for
    /// the life of the component.
    /// </summary>
    public bool FirstBlockState;
    public float dummySpacePerBlock;
    public bool isGenerating;
    /// <summary>
    /// Stays false until the first batch ends, so tutorial blocks appear only on lines of the first
    /// batch.
    /// </summary>
    public bool CreatedTutorial;
    List<int> patternSeq;
    float _totalTime;

    void Start()
    {
        isGenerating = false;
        CreatedTutorial = false;
        FirstBlockState = false;
        blockCount = 0;
        dummySpacePerBlock = 0;

        respawnArea = GameObject.FindGameObjectWithTag("Respawn");
        bottomOutside = GameObject.Find("BottomOutside");
        
        gameStateMgr = GameObject.Find("GameState").GetComponent<InGameState>();
        scrollMgr = GameObject.Find("ScrollManager").GetComponent<scrollManager>();
    }

    void Update()
    {
        _totalTime += Time.deltaTime;

        // Time adds up across frames, so checks run about every 0.3 seconds at most, and the
        // counter resets after each check.
        if (_totalTime < 0.3)
        {
            return;
        }
        _totalTime = 0;

        blockCount = LBlocks.Count + RBlocks.Count;

        //.. 점점 좁아지는 현상 
        //당연하지 블록이 조금씩 움직일 텐데. 딱 10개만 가지고 있으니 추가 생성이 안됨.
        if (blockCount < 10 && isGenerating == false)
        {
            // The flag is set right after the coroutine starts, so later checks skip while the
            // batch is still yielding; the batch clears it at its end.
            StartCoroutine(GenerateBlockPattern());
            isGenerating = true;

        }
    }

    IEnumerator GenerateBlockPattern()
    {
        // 패턴 시퀀스 가져옴.
        patternSeq = GameDataManager.Shared.GetRandomPatternSeqByStage(gameStateMgr.Stage);
        for (int n = 0; n < patternSeq.Count; n++)
        {
            // 패턴아이디에 따른 패턴을 가져옴.
            int patternId = patternSeq[n];
            // Each pattern is a list of lines, each with a left and a right code: 0 is normal, 1
            // coin, 2 food and 3 beer. Any other code places nothing on that side, but the line
            // still takes its spacing.
            List<BlockLine> blockPattern = GameDataManager.Shared.GetPattern(patternId);  // GetPattern - LINE , PATTERN
            // 라인 수만큼 라인 생성 반복
            for (int i = 0; i < blockPattern.Count; i++)
            {
                GameObject blockObj = null;
                // The spacing is read again for each line, so a changed value applies from the
                // next line on.
                float defaultGap = GameDataManager.Shared.GetSpacePerBlock();
                float blockHeight = 0;
                // Only y is non-zero, so the respawn marker moves straight up.
                Vector3 blockGap = new Vector3(0f, defaultGap, 0f);


                // Left
                switch (blockPattern[i].left)
                {
                    case 0: // Normal Block
                        {
                            // A null from the pool means no block is free, and that side stays
                            // empty for this line.
                            blockObj = LBlocks.GetNoCreatedBlock();
                            if (blockObj == null)
                                break;
                            blockObj.SetActive(true);
                            if (FirstBlockState == false)
                            {
                                // Only the first normal block placed, on either side, gets this
                                // name.
                                blockObj.name = "FirstBlock";
                                FirstBlockState = true;
                            }
                            blockObj.transform.position = new Vector3(-0.97f, respawnArea.transform.position.y, 0);

                            // During the first batch, each normal block also gets a tutorial block
                            // 1.4 units below it, and blockObj then refers to that tutorial block.
                            if (CreatedTutorial == false)
                            {
                                blockObj = Tutorial.GetNoCreatedBlock();
                                if (blockObj == null)
                                    break;
                                blockObj.SetActive(true);
                                blockObj.transform.position = new Vector3(-1.27f, respawnArea.transform.position.y - 1.4f, 0);
                            }
                        }
                        break;
                    case 1: // Coin Block
                        blockObj = Coins.GetNoCreatedBlock();
                        if (blockObj == null)
                            break;
                        blockObj.SetActive(true);
                        blockObj.transform.position = new Vector3(-0.5f, respawnArea.transform.position.y, 0);
                        break;
                    case 2: // Food Block
                        blockObj = Food.GetNoCreatedBlock();
                        if (blockObj == null)
                            break;
                        blockObj.SetActive(true);
                        blockObj.transform.position = new Vector3(-0.55f, respawnArea.transform.position.y, 0);
                        break;
                    case 3: // Beer Block
                        blockObj = Beer.GetNoCreatedBlock();
                        if (blockObj == null)
                            break;
                        blockObj.SetActive(true);
                        blockObj.transform.position = new Vector3(-0.5f, respawnArea.transform.position.y, 0);
                        break;
                }

                // Right
                switch (blockPattern[i].right)
                {
                    case 0: // Normal Block
                        {
                            blockObj = RBlocks.GetNoCreatedBlock();
                            if (blockObj == null)
                                break;
                            blockObj.SetActive(true);
                            if (FirstBlockState == false)
                            {
                                blockObj.name = "FirstBlock";
                                FirstBlockState = true;
                            }
                            blockObj.transform.position = new Vector3(1.092f, respawnArea.transform.position.y, 0);

                            if (CreatedTutorial == false)
                            {
                                blockObj = Tutorial.GetNoCreatedBlock();
                                if (blockObj == null)
                                    break;

                                blockObj.SetActive(true);
                                blockObj.transform.position = new Vector3(1.29f, respawnArea.transform.position.y - 1.4f, 0);
                            }
                        }
                        break;
                    case 1: // Coin Block
                        blockObj = Coins.GetNoCreatedBlock();
                        if (blockObj == null)
                            break;
                        blockObj.SetActive(true);
                        blockObj.transform.position = new Vector3(0.65f, respawnArea.transform.position.y, 0);
                        break;
                    case 2: // Food Block
                        blockObj = Food.GetNoCreatedBlock();
                        if (blockObj == null)
                            break;
                        blockObj.SetActive(true);
                        blockObj.transform.position = new Vector3(0.65f, respawnArea.transform.position.y, 0);


                        break;
                    case 3: // Beer Block
                        blockObj = Beer.GetNoCreatedBlock();
                        if (blockObj == null)
                            break;
                        blockObj.SetActive(true);
                        blockObj.transform.position = new Vector3(0.6f, respawnArea.transform.position.y, 0);


                        break;
                }
                // The 0.05-second pause per line spreads placement over frames, so a 20-line batch
                // takes at least one second.
                yield return new WaitForSeconds(0.05f);
                // The marker moves after the line is placed. For example, with spacing 1.5 and the
                // marker at y=5, successive lines land at 5, 6.5 and 8.
                respawnArea.transform.position += blockGap;
            }
        }
        if (CreatedTutorial == false)
        {
            CreatedTutorial = true;
        }

        // Runs after every completed batch, not only the first.
        scrollMgr.Shared.FirstStatge();
        
        isGenerating = false;
        yield break;
    }

}
