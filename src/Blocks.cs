/*
 * Creates a block GameObject tagged "blocks" on layer 3 with a sprite, a box collider sized apart
 * from the sprite, and a default (dynamic) rigidbody. The active flag starts false, and
 * SetActiveBlocks only stores and returns it without changing the GameObject.
 */
using UnityEngine;

public class Blocks
{
    public GameObject thisObj;
    SpriteRenderer thisSprite;
    BoxCollider2D thisCollider2D;
    Rigidbody2D thisRigid;
    bool thisActive;

    public GameObject SetObject(Sprite SetSprite, Vector3 Scale, Vector3 Position, Vector2 CollSize)
    {
        thisObj = new GameObject("blocks");
        thisObj.transform.localScale = Scale;
        thisObj.transform.position = Position;
        thisObj.tag = "blocks";
        thisObj.layer = 3;

        thisSprite = thisObj.AddComponent<SpriteRenderer>();
        thisSprite.sprite = SetSprite;

        thisCollider2D = thisObj.AddComponent<BoxCollider2D>();
        thisCollider2D.size = CollSize;

        thisRigid = thisObj.AddComponent<Rigidbody2D>();
        thisActive = false;

        return thisObj;
    }

    public bool SetActiveBlocks(bool Enable)
    {
        thisActive = Enable;
        return thisActive;
    }
}
