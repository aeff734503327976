/*
 * Builds a pool of 40 block GameObjects when the component starts and hands them out through
 * GetBlock. Each block gets one of three sprites at random, the collider size that goes with that
 * sprite and a kinematic rigidbody. It is also added to the scroll manager's list, so it moves
 * down with the rest. When the pool is empty, the next pop creates another 40.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CreateBranch : MonoBehaviour {
    public float UpScale = 1.0f;
    public Sprite Block1Sprite;
    public Sprite Block2Sprite;
    public Sprite Block3Sprite;
    public Vector2 Block1ColSize;
    public Vector2 Block2ColSize;
    public Vector2 Block3ColSize;

    public ScrollMNG scManager;
    CGameObjectPool<GameObject> Block;
    CGameObjectPool<Blocks> Blocks;
    // Use this for initialization
    void Start () {
        StartCoroutine(CreateBlock());
    }

    IEnumerator CreateBlock()
    {
        Block = new CGameObjectPool<GameObject>(40, () =>
        {
            GameObject objcolider = new GameObject("blocks");
            objcolider.transform.localScale = new Vector3(3.13f, 3.14f, 0);
            // UpScale is incremented before use, so with the default 1.0 the first block sits at
            // y=2 and the next at y=3, stacking one unit apart for the life of the component.
            objcolider.transform.position = new Vector3(0, ++UpScale, 0);
            objcolider.tag = "blocks";
            objcolider.layer = 3;

            // The int overload excludes the upper bound, so spriteIndex is 0, 1 or 2.
            int spriteIndex = UnityEngine.Random.Range(0, 3);
            SpriteRenderer rendererSprite = objcolider.AddComponent<SpriteRenderer>();
            switch (spriteIndex)
            {
                case 0:
                    rendererSprite.sprite = Block1Sprite;
                    break;
                case 1:
                    rendererSprite.sprite = Block2Sprite;
                    break;
                case 2:
                    rendererSprite.sprite = Block3Sprite;
                    break;
                default:
                    break;
            }
            BoxCollider2D boxCollider = objcolider.AddComponent<BoxCollider2D>();
            boxCollider.size = spriteIndex == 0 ? Block1ColSize : spriteIndex == 1 ? Block2ColSize : Block3ColSize;
            Rigidbody2D rigid = objcolider.AddComponent<Rigidbody2D>();
            rigid.mass = 1;
            rigid.gravityScale = 1.0f;
            // Kinematic bodies ignore gravity, so only the scroll list moves these blocks.
            rigid.isKinematic = true;
            scManager.objectsForScroll.Add(objcolider);
            return objcolider;
        });
        yield return null;
    }
    

    public GameObject GetBlock()
    {
        return Block.pop();
    }




}
