// Stand-in for NGUI's UIButton: whether the button takes clicks (isEnabled). The clicks themselves are
// wired in the prefabs; the host calls the wired method.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	[SerializeField] bool _is_enabled = true;

	public bool isEnabled
	{
		get { return _is_enabled; }
		set { _is_enabled = value; }
	}
}
