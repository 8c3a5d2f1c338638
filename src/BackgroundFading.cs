/*
 * Cross-fades the background between consecutive textures as it moves up. Each band of
 * imageFadingDistance in height is one page. FixedUpdate moves currentPageIndex one band at a time
 * and reloads the two shader textures, then sets _Blend from the position inside the band.
 */
using UnityEngine;

[RequireComponent(typeof(Follow), typeof(SpriteRenderer))]
public class BackgroundFading : MonoBehaviour {

	public Texture2D[] fadingTextures;

	Follow follow;
	SpriteRenderer renderer;

	int currentPageIndex = 0;

	public float imageFadingDistance = 25f;
	public float fadingTreshold = 0.6f;

	void Awake() {
		follow = GetComponent<Follow>();
		renderer = GetComponent<SpriteRenderer>();

		// Needs at least two textures, because the next page is read here without clamping.
		renderer.material.SetTexture("_Texture1", fadingTextures[currentPageIndex]);
		renderer.material.SetTexture("_Texture2", fadingTextures[currentPageIndex + 1]);
	}

	void FixedUpdate() {
		if (transform.position.y < currentPageIndex * imageFadingDistance) {
			if (currentPageIndex > 0) {
				currentPageIndex--;
				UpdateImage();
			}
		} else if (transform.position.y > (currentPageIndex + 1) * imageFadingDistance) {
			if (currentPageIndex < fadingTextures.Length - 1) {
				currentPageIndex++;
				UpdateImage();
			}
		}

		if ((transform.position.y % imageFadingDistance) > (imageFadingDistance * fadingTreshold)) {
			// Blend rises from 0 at the threshold to 1 at the top of the band; with 25 and 0.6, y
			// = 20 gives (20 - 15) / 10 = 0.5.
			float b = (transform.position.y % imageFadingDistance - imageFadingDistance * fadingTreshold) / (imageFadingDistance * (1 - fadingTreshold));

			renderer.material.SetFloat("_Blend", b);
		} else {
			renderer.material.SetFloat("_Blend", 0);
		}
	}

	void UpdateImage() {
		renderer.material.SetTexture("_Texture1", fadingTextures[currentPageIndex]);
		renderer.material.SetTexture("_Texture2", fadingTextures[currentPageIndex + 1 >= fadingTextures.Length ? fadingTextures.Length - 1 : currentPageIndex + 1]);
	}
}
