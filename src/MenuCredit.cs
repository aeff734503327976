/*
 * Scrolls the credits contents upward by 0.8 units per frame, wrapping between y -1900 and 1900.
 * MouseDown and MouseDrag shift the position by how far the pointer moves vertically.
 */
using UnityEngine;

public class MenuCredit : MonoBehaviour 
{
	public RectTransform contents;
	float mouseDownPosY;
	float speed = 0.8f;
	float posY = -1900.0f;

	void OnEnable()
	{
		posY = -1900.0f;
		contents.anchoredPosition = new Vector2(0, posY);
	}

	public void MouseDown()
	{
		mouseDownPosY = Input.mousePosition.y;
	}
	
	public void MouseDrag()
	{
		posY += Input.mousePosition.y - mouseDownPosY;
		mouseDownPosY = Input.mousePosition.y;
	}

	void Update () 
	{
		posY += speed;
		contents.anchoredPosition = new Vector2(0, posY);

		if (posY > 1900.0f)
			posY = -1900.0f;
		if (posY < -1900.0f)
			posY = 1900.0f;
	}
}
