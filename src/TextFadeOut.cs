/*
 * Fades the attached Text to transparent. After a 0.5 s pause its alpha drops by one every
 * _fColorReduceTime seconds, so a value of 2 gives a 2 s fade.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI; 
public class TextFadeOut : MonoBehaviour 
{
	private Text _text; 
	private Color _textColor;
	public float _fColorReduceTime = 1; 

	void Start () {
		 _text = GetComponent<Text> ();
		if(_text != null){
			_textColor = _text.color;
			StartCoroutine(fadeOut(0.5f));
		}
	}  

	IEnumerator fadeOut(float WaitTime)
	{ 
		yield return new WaitForSeconds (WaitTime);
		while (_text.color.a > 0) {
			_textColor.a -= Time.deltaTime / _fColorReduceTime;
			_text.color =_textColor; 
			yield return null;
		} 
	} 
}
