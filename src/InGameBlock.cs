/*
 * Returns bounds height squared over pixel height, so a 100-pixel sprite at 100 pixels per unit
 * gives 0.01.
 */
using UnityEngine;

public class InGameBlock : MonoBehaviour {

    Sprite sprite;


    public float GetBlockHeight()
    {
        sprite = this.gameObject.GetComponent<SpriteRenderer>().sprite;
        
        float height = sprite.bounds.size.y;
        float multiply = sprite.rect.height / height;

        height /= multiply;

        return height;
    }
}
