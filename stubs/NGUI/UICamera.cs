// Stand-in for NGUI's UICamera, which turns touches on a camera into NGUI events. The code only keeps a
// reference to it; the host sends the events itself.
using UnityEngine;

public class UICamera : MonoBehaviour
{
}
