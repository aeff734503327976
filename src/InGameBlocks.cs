/*
 * Logs "COL" whenever a 2D collision with this object begins.
 */
using UnityEngine;

public class InGameBlocks : MonoBehaviour {

	public InGameBlocks() {}

	private void OnCollisionEnter2D()
	{
		Debug.Log("COL");
		return;
	}

} 
