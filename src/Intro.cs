/*
 * Shows a full-screen splash whose alpha follows a timer, then loads the menu scene once, either
 * after six seconds or straight away on any touch or key. FixedUpdate advances the timer and sets
 * isLoading, and OnGUI reads the same timer to choose the fade direction and speed.
 */
using UnityEngine;

public class Intro : MonoBehaviour
{
	public Texture IntroTexture;
	public float fadeSpeed = 0.1f;
	public int drawDepth = -1000;
	float wait;
	float alpha;
	float fadeDir = -1;	
	bool isLoading;
	private void Awake() {
		Settings.Load ();
	}

	void FixedUpdate() {
		if(!isLoading) {
			wait+=Time.fixedDeltaTime;
			
			if(Input.touches.Length>0||Input.anyKey)
				wait = 6;
		}

		if(wait >= 6 && !isLoading) {
			isLoading = true;
			Application.LoadLevel("menu");
		}
	}

	void OnGUI() {
		if(!isLoading) {
			// With fadeDir at -1, alpha rises until 1.7 s, falls at double rate until 3.5 s, then
			// rises again; fadeOut reverses each phase.
			if(wait >= 1.7f) {
				//does spaceship fades
				if(wait >= 3.5f && wait <= 6) {
					alpha -= fadeDir * fadeSpeed * Time.deltaTime * 2;
					alpha = Mathf.Clamp01(alpha);
				}
				else {
					alpha += fadeDir * fadeSpeed * Time.deltaTime * 2;
					alpha = Mathf.Clamp01(alpha);
				}
			}
			else {
				alpha -= fadeDir * fadeSpeed * Time.deltaTime;
				alpha = Mathf.Clamp01(alpha);
			}
	
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			GUI.depth = drawDepth;
		
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), IntroTexture);
		}
	}

	public void fadeIn() {
		fadeDir = -1;
	}

	public void fadeOut() {
		fadeDir = 1;
	}
}
