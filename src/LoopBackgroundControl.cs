/*
 * Scrolls a set of background images along one axis and recycles them to form an endless strip.
 * Update moves every image by moveSpeed per second. LateUpdate runs after all the moves and sends
 * any image that has passed 1.5 image sizes beyond the camera to the far end of the strip, found
 * with GetMinX or GetMaxY. The image size comes from the first sprite's bounds.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoopBackgroundControl : MonoBehaviour {

	public List<GameObject> listBgImage;
	public float moveSpeed = 2f;
	Vector3 imageSize;
	public BackgroundLoopType loopType;
	float startX;
	float startY;

	void Awake()
	{
		try {
			imageSize = listBgImage [0].GetComponent<SpriteRenderer> ().sprite.bounds.size;
		} catch {
			// If that lookup throws, the size falls back to the screen in world units;
			// orthographicSize 5 at 1920x1080 gives 108 pixels per unit, so about 17.8 by 10.
			float pixelsPerUnit = Camera.main.pixelHeight / (Camera.main.orthographicSize * 2);
			float w, h;
			w = Camera.main.pixelWidth / pixelsPerUnit;
			h = Camera.main.pixelHeight / pixelsPerUnit;
			imageSize = new Vector3 (w, h, 0);
		}
	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		for (int i = 0; i < listBgImage.Count; i++) {
			if (loopType == BackgroundLoopType.VERTICAL) {
				listBgImage [i].transform.position += new Vector3 (0, Time.deltaTime * moveSpeed, 0);
			} else {
				listBgImage [i].transform.position += new Vector3 (Time.deltaTime * moveSpeed, 0, 0);
			}
		}
	}

	void LateUpdate()
	{
		for (int i = 0; i < listBgImage.Count; i++) {
			if (loopType == BackgroundLoopType.VERTICAL) {
				if (listBgImage [i].transform.position.y < Camera.main.transform.position.y - imageSize.y * 3f / 2f)
					listBgImage [i].transform.position = new Vector3 (transform.position.x, GetMaxY (), 0);
			} else {
				if (listBgImage [i].transform.position.x > Camera.main.transform.position.x + imageSize.x * 3f / 2f)
					listBgImage [i].transform.position = new Vector3 (GetMinX (), transform.position.y, 0);
			}
		}
	}

	float GetMinX()
	{
		// Starting from the camera x keeps the new slot at least one width left of the camera.
		float minValue = Camera.main.transform.position.x;
		for (int i = 0; i < listBgImage.Count; i++) {
			if (listBgImage [i].transform.position.x < minValue)
				minValue = listBgImage [i].transform.position.x;
		}

		minValue -= imageSize.x;

		return minValue;
	}

	float GetMaxY()
	{
		float maxValue = float.MinValue;
		for (int i = 0; i < listBgImage.Count; i++) {
			if (listBgImage [i].transform.position.y > maxValue)
				maxValue = listBgImage [i].transform.position.y;
		}

		// The step is one image height, as GetMinX steps one width.
		maxValue += imageSize.y;

		return maxValue;
	}
}
