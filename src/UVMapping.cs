/*
 * Scrolls the renderer's main texture by adding to its offset each frame, starting from the
 * material's own offset. With XSpeed 0.5, X grows by 0.5 per second, which is one full tile every
 * 2 seconds.
 */
using UnityEngine;

public class UVMapping : MonoBehaviour {
	private Material _mat;
	public float XSpeed;
	public float YSpeed;

	private float _offsetX;
	private float _offSetY;

	// Use this for initialization
	void Start () {
		if(_mat == null)
		{
			_mat = GetComponent<Renderer>().material;
		}

		if(_mat)
		{
			_offsetX = _mat.GetTextureOffset("_MainTex").x;
			_offSetY = _mat.GetTextureOffset("_MainTex").y;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(_mat)
		{
			_offsetX += Time.deltaTime * XSpeed;
			_offSetY += Time.deltaTime * YSpeed;
			_mat.SetTextureOffset("_MainTex",new Vector2(_offsetX,_offSetY));
		}
	}
}
