using UnityEngine;

public class BoneClueView : BumboElement
{
	public void SetClue(int _index)
	{
		// Atlas of 4 columns of 0.25 width; index 5 gives offset (0.25, -0.5).
		base.GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", new Vector2(_index % 4f * 0.25f, -0.25f - Mathf.Floor(_index / 4f) * 0.25f));
	}
}
