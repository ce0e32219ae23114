/*
 * Types a story onto the screen one character at a time. Start fills the single TextMessage entry
 * and starts TypingText. TypingText appends each letter to currentWord, plays the typing sound and
 * waits one frame plus 0.005 s. Meanwhile OnGUI redraws currentWord every frame in a fixed rect,
 * under ScaleController's GUI scale.
 */
using UnityEngine;
using System.Collections;

public class MessageRead : MonoBehaviour {
	private string currentWord = string.Empty;
	private string[] TextMessage;
	private int wordCount = 0;
	
	public GUIStyle textStyle;
	public int X;
	public int Y;
	// Use this for initialization
	void Start () {		
		textStyle.fontSize = 40;
		TextMessage = new string[1];		
		TextMessage[0] = "Welcome to the world of the undead.\n" +
						"Here, the zombies and your bullets are unlimited.\n" +
						"You are alone. One man, One truck, one mission.\n" +
						"Kill all the zombies. Avoid the dead cars\n" +
						"and debris lying around.Speed up the road, \n" +
						"Rev up the gears and give in your best.\n" +
						"Who knows...It might be the last ride of your life...\n" +
						"Good Luck.";
		
		SetToTypingText (0);
	}
	
	IEnumerator TypingTextWithLimitedWord (string compareWord, int num) {
		int maxLimitChar = 160;
		foreach (char letter in TextMessage[num].ToCharArray()) {
			// compareWord is the text the coroutine started with, so replacing TextMessage[num]
			// mid-typing ends the loop.
			if(TextMessage[num] != compareWord){
					break;
			}
			wordCount++;
			// Characters 1 to 159 are appended. The 160th raises wordCount to 160, is dropped, and
			// the page pauses 1 s and then clears. The text therefore shows in pages of 159
			// characters.
			if(wordCount < maxLimitChar)
				currentWord += letter;	
			else{					
				yield return new WaitForSeconds (1.0f);
				wordCount = 0;
				currentWord = string.Empty;
			}			
			yield return new WaitForSeconds (0.01f);
		}
	}
	
	IEnumerator TypingText (string compareWord, int num) {
			foreach (char letter in TextMessage[num].ToCharArray()) {
				// Stops typing if the message entry was swapped out after this coroutine started.
				if(TextMessage[num] != compareWord){
					Debug.Log("Complete Story");
					break;
				}
			currentWord += letter;
			if (!letter.Equals(string.Empty)){
				SoundManager.playSound(SOUND_CLIP.TYPE, transform, 1.0f, false);
			}
			yield return 0;
			yield return new WaitForSeconds (0.005f);
		}
	}

	public void SetToTypingText(int txtNum) {
		// Clearing currentWord and the counter first keeps a new message from being appended to
		// the text already shown.
		currentWord = string.Empty;
		wordCount = 0;
		StartCoroutine(TypingText(TextMessage [txtNum],txtNum));
	}
	void OnGUI(){
		ScaleController.setGUIScale();		
		GUI.Label(new Rect(176,250,800,480), currentWord, textStyle);
	}
}
