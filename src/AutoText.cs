/*
 * Gives a typewriter effect: TypeText clears a UI Text, then a coroutine run on that Text appends
 * one character per wait.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AutoText : MonoBehaviour {
	public static void TypeText( Text textElement, string text, float time)
	{
		textElement.text = string.Empty;
		// For example, 10 characters over 2 seconds give a 0.2-second wait after each character.
		float characterDelay = time / text.Length;
		textElement.StartCoroutine(SetText(textElement, text, characterDelay));
	}
		
	static IEnumerator SetText( Text textElement, string text, float characterDelay)
	{
		for (int i = 0; i < text.Length; i++) {
			textElement.text += text[i];
			yield return new WaitForSeconds(characterDelay);
		}
	}

}
