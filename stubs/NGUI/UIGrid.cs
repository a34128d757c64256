// Stand-in for NGUI's UIGrid: Reposition lays the active children out in child order along a row, in cells
// cellWidth apart.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;

	public void Reposition()
	{
		int index = 0;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeSelf)
				continue;

			float z = child.localPosition.z;
			child.localPosition = new Vector3(cellWidth * index, 0f, z);
			++index;
		}
	}
}
