/*
 * Reveals a Text component's starting content one character at a time. Start captures the text,
 * makes sure an AudioSource exists, and TypeText clears the label and then appends one letter
 * every letterSpeed seconds, playing clip when the source is idle.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ObjectiveTextTyper : MonoBehaviour {

	public float letterSpeed = 0.05f;
	private Text textComp;
	private string whatText;
	private AudioSource source;
	public AudioClip clip;

	// Setting the text what the Player need to do.
	void Start () {
		textComp = GetComponent<Text>();
		if(GetComponent<AudioSource>() != null) {
			source = GetComponent<AudioSource>();
		}else {
			// Adds a source when none is present, so TypeText can use source without a null check.
			gameObject.AddComponent<AudioSource>();
			source = GetComponent<AudioSource>();
		}
		whatText = textComp.text;
		StartCoroutine(TypeText());
	}

	IEnumerator TypeText (){
		textComp.text = string.Empty;
		foreach (char letter in whatText.ToCharArray()){
			// The clip starts only when the source is not already playing, so the sounds do not
			// pile up.
			if(source.isPlaying != true) {
				source.PlayOneShot (clip);
			}
			textComp.text += letter;
			// Example: at the default 0.05, a 40-character objective takes about 2 seconds to
			// appear.
			yield return new WaitForSeconds(letterSpeed);
		}
	}
}
