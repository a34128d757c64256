// Stand-in for NGUI's SpringPanel: Begin makes a panel's object glide to a local position. Each frame it
// covers part of the remaining distance (the higher the strength, the faster), on real time so a paused
// game still scrolls, and it switches itself off once it arrives.
using System;
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel spring = go.GetComponent<SpringPanel>();
		if (spring == null)
			spring = go.AddComponent<SpringPanel>();
		spring.target = pos;
		spring.strength = strength;
		spring.enabled = true;
		return spring;
	}

	void Update()
	{
		float step = 1f - (float)Math.Exp(-strength * Time.unscaledDeltaTime);
		Vector3 position = Vector3.Lerp(transform.localPosition, target, step);

		if ((position - target).sqrMagnitude < 0.01f)
		{
			position = target;
			enabled = false;
		}
		transform.localPosition = position;
	}
}
