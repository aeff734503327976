using UnityEngine;

/// <summary>
/// Sensor that follows the cat. isCool is true while a block is inside the box in front of the
/// current lane.
/// </summary>
public class InGameFound : MonoBehaviour {
    public GameObject Cat;  // 주인님 따라다님
    public bool isCool;

	// Use this for initialization
	void Start () {
        isCool = false;
	}

	// Update is called once per frame
	void Update ()
    {
        transform.position = Cat.transform.position;
        

        if (Cat.GetComponent<InGameCat>().eCatPosition == InGameCat.CatPosition.E_CAT_LEFT )
        {
            // The y offset flips with the lane, which suggests the collider's space is rotated
            // relative to the world.
            GetComponent<BoxCollider2D>().offset = new Vector2(0.66f, 0.52f);
        }

        else
        {
            GetComponent<BoxCollider2D>().offset = new Vector2(0.66f, -0.38f);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
       if ( other.CompareTag("blocks") )
        {
            isCool = true;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        // A block leaving clears the flag, even if another block is still overlapping.
        if ( other.CompareTag("blocks") )
            isCool = false;
    }

}
