using UnityEngine;
using System.Collections.Generic;
using Syrorex.Common;

/// <summary>
/// In-game effect player. An effect is played from a stopped element of the same name when there
/// is one, otherwise from a new instance of the prefab Resources 08_fx/{fx_name}; it is placed at
/// pos with rotation euler, under parent (or under this root when parent is null).
/// </summary>
public class EffectRoot : MonoBehaviour
{
	public static EffectRoot Inst { get; protected set; }

	// 만든 이펙트 (멈춘 것은 다시 쓴다)
	List<ParticleElement> list_element = new List<ParticleElement>();

	void Awake()
	{
		Inst = this;
	}

	void OnDestroy()
	{
		Inst = null;
	}

	public ParticleElement PlayParticleElement(string fx_name, Vector3 pos, Vector3 euler, Transform parent = null)
	{
		// 부모와 함께 사라진 이펙트는 목록에서 뺀다.
		list_element.RemoveAll(e => e == null);

		ParticleElement pe = null;
		for (int i = 0; i < list_element.Count; i++)
		{
			if (list_element[i].fxResName == fx_name && list_element[i].gameObject.activeSelf == false)
			{
				pe = list_element[i];
				break;
			}
		}

		if (pe == null)
		{
			GameObject src = Resources.Load(string.Format("08_fx/{0}", fx_name)) as GameObject;
			GameObject go = Instantiate(src) as GameObject;
			go.name = fx_name;
			pe = go.GetComponent<ParticleElement>();
			pe.fxResName = fx_name;
			list_element.Add(pe);
		}

		Transform tm = pe.transform;
		if (parent != null)
			tm.parent = parent;
		else
			tm.parent = transform;
		tm.position = pos;
		tm.eulerAngles = euler;

		pe.Play();

		return pe;
	}

	public void AllStop()
	{
		list_element.RemoveAll(e => e == null);

		for (int i = 0; i < list_element.Count; i++)
		{
			if (list_element[i].gameObject.activeSelf)
				list_element[i].Stop();
		}
	}
}
