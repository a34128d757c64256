// Stand-in for NGUI's UIInput, a text entry field: it keeps the typed text (value). While an input's
// change is being handled, UIInput.current is that input; the host sets it before it calls the wired
// method.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public static UIInput current;

	[SerializeField] string _value = string.Empty;

	public string value
	{
		get { return _value; }
		set { _value = value; }
	}
}
