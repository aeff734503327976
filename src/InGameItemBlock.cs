/*
 * Drives one scrolling block that can carry a beer, an item, a coin and fever objects.
 * ActivateCoin and ActivateFever switch between coin and fever looks. When the collider named Cat
 * touches the block, every carried object that is not null pays out: beer gives 500 points, 50
 * combo, a camera roll and the alcohol music; an item gives 100 points and 10 combo; a coin adds 1
 * coin and builds the five-coin chain bonus.
 */
using UnityEngine;

public class InGameItemBlock : MonoBehaviour {
    public GameObject[] feverObjs;
    public GameObject coinObjs;
    public GameObject itemObj;
    public GameObject beerObj;
    public GameObject beerEffect;

    public int Score;

    public void ActivateCoin()
    {
        if (feverObjs != null && feverObjs.Length > 0)
        {
            foreach (GameObject item in feverObjs)
            {
                item.SetActive(false);
            }
        }

        if (coinObjs)
        {
            coinObjs.SetActive(true);
        }
    }

    public void ActivateFever(int index)
    {
        if (coinObjs)
        {
            coinObjs.SetActive(false);
        }

        if (feverObjs != null && feverObjs.Length > 0)
        {
            // The index wraps around, so with 3 fever objects an index of 7 shows feverObjs[1].
            feverObjs[index % feverObjs.Length].SetActive(true);
        }
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        // The cat is matched by its object name, not by tag.
        if (other.name == "Cat")
        {

            if (beerObj != null)
            {
                GetComponentInChildren<Animator>().Rebind();
                GetComponentInChildren<Animator>().Play("ItemCrop");

                // The first beer switches the music and sets isPlayingDuckDown; later beers, while
                // the flag stays set, only play the double sound.
                if (SoundManager.Shared.isPlayingDuckDown == false)
                {
                    SoundManager.Shared.isPlayingDuckDown = true;
                    SoundManager.Shared.PlayBGMSound(SoundManager.eBGM.E_BGM_ALCHOL);
                }

                else
                  SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_DOUBLE);


                // A block right of x = 0 shows its bonus popup on the right side, otherwise on the
                // left.
                if (gameObject.transform.position.x > 0.0f)
                {
                    InGameBonus.Shared.RightAniPlay(InGameBonus.BonusInfo.E_BONUS_500);
                }

                else
                {
                    InGameBonus.Shared.LeftAniPlay(InGameBonus.BonusInfo.E_BONUS_500);
                }

                // Sets RotateState and restarts RotateTime at 0 to begin the camera roll.
                GameObject.Find("Main Camera").GetComponent<MenuStageWobble>().RotateState = true;
                GameObject.Find("Main Camera").GetComponent<MenuStageWobble>().RotateTime = 0;

                beerEffect.SetActive(true);

                UserManager.Shared.PlusGameScore(500);
                UserManager.Shared.ComboStack += 50;
            }

            if (itemObj != null)
            {
                GetComponentInChildren<Animator>().Rebind();
                GetComponentInChildren<Animator>().Play("ItemCrop");
                SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_DOUBLE);

                if (gameObject.transform.position.x > 0.0f)
                {
                    InGameBonus.Shared.RightAniPlay(InGameBonus.BonusInfo.E_BONUS_100);
                }

                else
                {
                    InGameBonus.Shared.LeftAniPlay(InGameBonus.BonusInfo.E_BONUS_100);
                }

                UserManager.Shared.PlusGameScore(100);
                UserManager.Shared.ComboStack += 10;
            }

            if (coinObjs != null)
            {
                // CoinStack counts pickups that each come within 0.4 seconds of the one before.
                // Example: coins at 0, 0.3, 0.6, 0.9 and 1.2 seconds raise the stack to 4, and the
                // fifth coin pays 5 extra and resets the chain. Those five coins give 10 in all.
                if (UserManager.Shared.CoinStack == 0)
                {
                    SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_COIN);
                    UserManager.Shared.GetCoinTime = Time.time;
                    UserManager.Shared.CoinStack += 1;

                    GetComponentInChildren<Animator>().Rebind();
                    GetComponentInChildren<Animator>().Play("GetEffect");
                }

                else if (UserManager.Shared.CoinStack >= 1 &&
                         UserManager.Shared.GetCoinTime + 0.4f > Time.time)
                {
                    if (UserManager.Shared.CoinStack == 4 && UserManager.Shared.GetCoinTime + 0.4f > Time.time)
                    {
                        SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_DOUBLE);

                        // Resetting both values means the next coin enters the first branch and
                        // starts a new chain at 1.
                        UserManager.Shared.GetCoinTime = 0;
                        UserManager.Shared.CoinStack = 0;

                        GetComponentInChildren<Animator>().Rebind();
                        GetComponentInChildren<Animator>().Play("GetEffect");

                        UserManager.Shared.GameCoin += 5;
                        UserManager.Shared.CoinCount += 5;

                        if (gameObject.transform.position.x > 0.0f)
                        {
                            InGameBonus.Shared.RightAniPlay(InGameBonus.BonusInfo.E_BONUS_DOUBLE);
                        }

                        else
                        {
                            InGameBonus.Shared.LeftAniPlay(InGameBonus.BonusInfo.E_BONUS_DOUBLE);
                        }
                    }

                    else
                    {
                        SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_COIN);
                        UserManager.Shared.GetCoinTime = Time.time;
                        UserManager.Shared.CoinStack += 1;

                        GetComponentInChildren<Animator>().Rebind();
                        GetComponentInChildren<Animator>().Play("GetEffect");
                    }
                }

                else
                {
                    SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_COIN);
                    UserManager.Shared.CoinStack = 0;
                    UserManager.Shared.GetCoinTime = Time.time;
                    UserManager.Shared.CoinStack += 1;

                    GetComponentInChildren<Animator>().Rebind();
                    GetComponentInChildren<Animator>().Play("GetEffect");
                }

                // Every coin adds 1 to both counters, whatever happened above, including a coin
                // that earned the bonus.
                UserManager.Shared.GameCoin += 1;
                UserManager.Shared.CoinCount += 1;
            }
        }
    }
}
