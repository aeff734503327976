/*
 * Pools a fixed set of block objects. Start parks each block at (0, -6), renames it to its index,
 * registers it with the scroll manager and marks it free. GetNoCreatedBlock hands out free blocks
 * in round-robin order and counts them in Count. Every 0.3 seconds, Update frees blocks that have
 * scrolled below y = -6. isCreated must be at least as long as Blocks, because both are indexed by
 * the same loop.
 */
using UnityEngine;


public class InGameCollectionBlock : MonoBehaviour
{
    private InGameCollectionBlock CheckLoaded;

    public GameObject[] Blocks = null;
	public bool[] isCreated = null;
    public int Index = 0;
    public int Count = 0;

    GameObject Dummy = null;

    Vector3 ResetVector = Vector3.zero;

    bool isLoaded = false;

    float _totalTime = 0f;

    // Use this for initialization
    void Start() 
    {
        // The first branch also deactivates each block; when isLoaded is already true, the same
        // reset runs but leaves the blocks' active state alone.
        if(isLoaded == false)
        {
            ResetVector = new Vector3(0, -6f, 0f);
            Index = 0;

            for(int loop = 0; loop < Blocks.Length; loop++)
            {
                Blocks[loop].transform.position = ResetVector;
                Blocks[loop].name = loop.ToString();
                
                scrollManager._shared.objectsForScroll.Add(Blocks[loop]);

                isCreated[loop] = false;
                Blocks[loop].SetActive(false);

                // Only the pool named BeerObject has blocks whose beer effect must be hidden.
                if (this.name == "BeerObject")
                    Blocks[loop].GetComponent<InGameItemBlock>().beerEffect.SetActive(false);
            }

           
            Count = 0;
            Index = 0;

            isLoaded = true;
        }

        else if(isLoaded == true)
        {
            ResetVector = new Vector3(0, -6f, 0f);
            Index = 0;

            for (int loop = 0; loop < Blocks.Length; loop++)
            {
                Blocks[loop].transform.position = ResetVector;
                Blocks[loop].name = loop.ToString();

                scrollManager._shared.objectsForScroll.Add(Blocks[loop]);

                isCreated[loop] = false;

                if (this.name == "BeerObject")
                    Blocks[loop].GetComponent<InGameItemBlock>().beerEffect.SetActive(false);
            }


            Count = 0;
            Index = 0;
        }
    }

    // Update is called once per frame
    void Update()
    {
        _totalTime += Time.deltaTime;

        // Update only does work about every 0.3 seconds, so a block can sit below -6 for up to
        // that long before it is freed.
        if ( _totalTime < 0.3 )
        {
            return;
        }

        _totalTime = 0;

        // The pool named TutorialObject never frees its blocks.
        if (this.name != "TutorialObject")
        {
            for (int loop = 0; loop < Blocks.Length; loop++)
            {
                if (isCreated[loop] == true)
                {
                    if (Blocks[loop].transform.position.y < -6.0f)
                    {
                        // A recycled block loses the FirstBlock name, so the cat's crash check no
                        // longer treats it as the first block.
                        if (Blocks[loop].name == "FirstBlock")
                            Blocks[loop].name = "99";

                        isCreated[loop] = false;
                        Count--;

                        // Blocks from the CoinObjects pool get their fever object's scale and
                        // their coin animation reset before they can be used again.
                        if (this.name == "CoinObjects")
                        {
                            Blocks[loop].GetComponent<InGameItemBlock>().feverObjs[0].transform.localScale = new Vector3(1f, 1f, 1f);
                            Blocks[loop].GetComponent<InGameItemBlock>().coinObjs.GetComponentInChildren<Animator>().Rebind();
                            Blocks[loop].GetComponent<InGameItemBlock>().coinObjs.GetComponentInChildren<Animator>().Play("Coin");
                        }

                        if (this.name == "BeerObject")
                            Blocks[loop].GetComponent<InGameItemBlock>().beerEffect.SetActive(false);

                        Blocks[loop].SetActive(false);
                    }
                }

            }
        }
    }

    /// <summary>
    /// Searches from Index, skipping taken slots by recursion and wrapping at the array's end.
    /// Count below Length guarantees a free slot exists, so the search ends. Example: with 4
    /// blocks, Index 4 and slot 0 taken, it wraps to 0, skips it, returns Blocks[1] and leaves
    /// Index at 2. A full pool returns null.
    /// </summary>
    public GameObject GetNoCreatedBlock()
    {
        if (Count < Blocks.Length)
        {
            if (Index == Blocks.Length)
                Index = 0;

            if (isCreated[Index] == false)
            {
                isCreated[Index] = true;
                Count++;

                return Blocks[Index++];
            }


            else
            {
                Index++;
                return GetNoCreatedBlock();
            }
        }

        else if (Count == Blocks.Length)
        {
            return null;
        }

        else
            return null;
    }

    public int GetActiveBlocks()
    {
        return Count;
    }
}
