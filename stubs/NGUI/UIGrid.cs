// Stand-in for NGUI's UIGrid: Reposition lays the active children out in cells of cellWidth x cellHeight,
// in child order, along a row (Horizontal) or a column (Vertical), starting a new line after maxPerLine
// children when maxPerLine is above 0. Rows go down (negative y), as on screen.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	public void Reposition()
	{
		int index = 0;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeSelf)
				continue;

			int line = maxPerLine > 0 ? index / maxPerLine : 0;
			int place = maxPerLine > 0 ? index % maxPerLine : index;
			float z = child.localPosition.z;

			if (arrangement == Arrangement.Horizontal)
				child.localPosition = new Vector3(cellWidth * place, -cellHeight * line, z);
			else
				child.localPosition = new Vector3(cellWidth * line, -cellHeight * place, z);
			++index;
		}
	}
}
