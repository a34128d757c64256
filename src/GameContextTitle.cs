/*
 * Empty MonoBehaviour with no members; it adds nothing to its GameObject.
 */
using UnityEngine;
using ZaltaRix;
using Syrorex.Common;

public class GameContextTitle : MonoBehaviour
{
}
