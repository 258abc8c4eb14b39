/*
 * Scrolls the material's main texture over time, with the offset growing linearly; for example,
 * xOffset 1.5 times speed 5 gives 7.5 per second.
 */
using UnityEngine;

public class Water : MonoBehaviour
{
	public Material waterMaterial;
	public float speed = 5f;
	public float xOffset = 1.5f;
	public float yOffset = 1.5f;

	private Vector2 offset;
	void Update()
	{
		offset = new Vector2(xOffset * Time.time * speed, yOffset * Time.time * speed);
		waterMaterial.mainTextureOffset = offset;
	}
}
