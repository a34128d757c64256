// Stand-in for NGUI's UIScrollView: a scrollable panel. It has its UIPanel on the same object, keeps the
// content pivot it is given, and ResetPosition scrolls back to where the panel started (content bounds are
// not measured here).
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	[SerializeField] UIWidget.Pivot _content_pivot = UIWidget.Pivot.TopLeft;

	Vector3 _start_position;

	void Awake()
	{
		_start_position = transform.localPosition;
	}

	// The scroll view always sits on a panel.
	public UIPanel panel
	{
		get
		{
			UIPanel found = GetComponent<UIPanel>();
			if (found == null)
				found = gameObject.AddComponent<UIPanel>();
			return found;
		}
	}

	public UIWidget.Pivot contentPivot
	{
		get { return _content_pivot; }
		set { _content_pivot = value; }
	}

	// Stops a spring that is moving the panel and puts the panel back at its start.
	public void ResetPosition()
	{
		SpringPanel spring = GetComponent<SpringPanel>();
		if (spring != null)
			spring.enabled = false;
		transform.localPosition = _start_position;
	}
}
