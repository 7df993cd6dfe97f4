/*
 * Shows the chosen entry of lines, hides the others and keeps the shown one in currentLine.
 */
using UnityEngine;

public class PuzzleLinesView : MonoBehaviour {

	public GameObject[] lines;
	public GameObject currentLine;

	public void SetLine(int _line_index, Block.BlockType _type)
	{

		for(short i = 0; i < lines.Length; i++)
		{

			if(i == _line_index)
			{
				lines[i].SetActive(true);

				currentLine = lines[i];
			}
			else
			{
				lines[i].SetActive(false);
			}

			// Texture x offset is the type index times one sixth, so index 2 gives about 0.333.
			lines[_line_index].GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", new Vector2((int)_type * 0.166667f, 0));

		}

	}
}
