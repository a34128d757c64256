/*
 * Pools collectible items and places them at positions taken from spawn data. LoadInit, started as
 * a coroutine by InGameMain, clones the coin and the three star sources, appends each source as
 * the last entry of its own pool, and adds the four single-instance items to listAll before
 * setting IsDone. Spawn methods take the first inactive pool entry, or reuse the single source
 * object, move it to height 0.5 and switch it on. Update processes each active item and switches
 * off those that fall more than one unit behind the current player along z.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Syrorex.Common;

public class ItemManager : MonoBehaviour
{
	public static ItemManager Inst { get; protected set; }
	
	public Item coinSrc;
	
	public Item star1Src;
	
	public Item star2Src;
	
	public Item star3Src;

	
	public Item attackSrc;
	
	public Item magnetSrc;
	
	public Item heartSrc;
	
	public Item passSrc;
	
	
	/// <summary>
	/// Holds every item, pooled or single; Update and SetAllOperationFalse iterate over it.
	/// </summary>
	public List<Item> listAll = new List<Item>();
	
	public List<Item> listCoin = new List<Item>();
	
	public List<Item> listStar1 = new List<Item>();
	
	public List<Item> listStar2 = new List<Item>();

	public List<Item> listStar3 = new List<Item>();
	
	
	/// <summary>
	/// Polled by InGameMain.IsAllReady; it is set at the end of LoadInit.
	/// </summary>
	public bool IsDone { get; protected set; }
	
	
	
	
	void Awake()
	{
		Inst = this;
		IsDone = false;
	}
	
	void OnDestroy()
	{
		Inst = null;
	}
	
	
	
	void Start()
	{
	}
	
	void Update()
	{
		for (int i = 0; i < listAll.Count; i++)
		{
			if (listAll[i].IsOperation == false)
			{
				continue;
			}
			
			// An item still gets Process in the frame it is retired, because the distance check
			// comes afterwards.
			listAll[i].Process();
			
			// With CurPC at z 50, an item at z 48.9 is switched off and one at z 49 stays active.
			if (listAll[i].TransformRef.position.z < InGameMain.Inst.CurPC.TransformRef.position.z - 1.0f)
			{
				listAll[i].SetOperation(false);
			}
		}
	}
	
	void LateUpdate()
	{}
	
	//=========================================================
	
	
	public IEnumerator LoadInit()
	{
		// 29 clones plus the source object added below give a coin pool of 30.
		for (int i = 0; i < 29; i++)
		{
			InstanceItem(coinSrc.gameObject, i, "coin", Quaternion.identity, listCoin);
		}
		
		// The source is switched off and reused as an ordinary pool member.
		coinSrc.SetOperation(false);
		listCoin.Add(coinSrc);
		listAll.Add(coinSrc);

		// Yields between batches spread the instantiation over several frames.
		yield return null;

		for (int i = 0; i < 30; i++)
		{
			// Pool sizes including each source: 31 for star1, 11 for star2 and 6 for star3; stars
			// are rotated -90 degrees about X.
			InstanceItem(star1Src.gameObject, i, "star1", Quaternion.Euler(-90.0f, 0.0f, 0.0f), listStar1);
		}
		
		star1Src.SetOperation(false);
		listStar1.Add(star1Src);
		listAll.Add(star1Src);


		for (int i = 0; i < 10; i++)
		{
			InstanceItem(star2Src.gameObject, i, "star2", Quaternion.Euler(-90.0f, 0.0f, 0.0f), listStar2);
		}
		
		star2Src.SetOperation(false);
		listStar2.Add(star2Src);
		listAll.Add(star2Src);
		
		for (int i = 0; i < 5; i++)
		{
			InstanceItem(star3Src.gameObject, i, "star3", Quaternion.Euler(-90.0f, 0.0f, 0.0f), listStar3);
		}
		
		star3Src.SetOperation(false);
		listStar3.Add(star3Src);
		listAll.Add(star3Src);

		yield return null;
		
		// These four have no clones, so spawning one repositions the same object.
		listAll.Add(attackSrc);
		listAll.Add(magnetSrc);
		listAll.Add(heartSrc);
		listAll.Add(passSrc);

		IsDone = true;
	}
	
	/// <summary>
	/// Each clone is named item_name followed by the index, parented under this manager, switched
	/// off and added both to its own pool and to listAll.
	/// </summary>
	void InstanceItem(Object obj, int i, string item_name, Quaternion q, List<Item> list)
	{
		GameObject go = Instantiate(obj, Vector3.zero, q) as GameObject;
		Item item = go.GetComponent<Item>();
		item.transform.parent = transform;
		item.name = string.Format("{0}_{1}", item_name, i);
		item.SetOperation(false);
		list.Add(item);
		listAll.Add(item);
	}
	
	
	public void SpawnItem(ITEM_TYPE itemType, DataSpawnBase data)
	{
		// Item types not listed here spawn nothing.
		switch(itemType)
		{
		case ITEM_TYPE.COIN : 		SpawnCoin(data); 	break;
		case ITEM_TYPE.STAR1 : 		SpawnStar1(data);	break;
		case ITEM_TYPE.STAR2 : 		SpawnStar2(data);	break;
		case ITEM_TYPE.STAR3 : 		SpawnStar3(data);	break;
		case ITEM_TYPE.ATTACK : 	SpawnAttack(data); 	break;
		case ITEM_TYPE.MAGNET : 	SpawnMagnet(data); 	break;
		case ITEM_TYPE.HEART : 		SpawnHeart(data); 	break;
		case ITEM_TYPE.PASS : 		SpawnPass(data); 	break;
		}
	}
	
	/// <summary>
	/// Linear scan that returns the first inactive coin, or null when the whole pool is in use.
	/// </summary>
	Item GetAvailableCoin()
	{
		for (int i = 0; i < listCoin.Count; i++)
		{
			if (listCoin[i].IsOperation == false)
			{
				return listCoin[i];
			}
		}
		return null;
	}
	
	public void SpawnCoin(DataSpawnBase data)
	{
		Item item = GetAvailableCoin();
		
		// When the pool is exhausted the spawn is silently dropped.
		if( null == item )
			return;

		GuUtil.XYZ(item.TransformRef, data.GetIngameSpawnPos().x, 0.5f, data.GetIngameSpawnPos().z);
		
		item.SetOperation(true);
	}
	
	Item GetAvailableStar1()
	{
		for(int i = 0; i < listStar1.Count; ++i)
		{
			if(listStar1[i].IsOperation == false)
			{
				return listStar1[i];
			}
		}
		// just return
		return null;
	}
	
	public void SpawnStar1(DataSpawnBase data)
	{
		Item item = GetAvailableStar1();
		
		if( null == item )
			return;
			
		// The star spawns read the position through DataSpawnItem, while SpawnCoin reads it from
		// DataSpawnBase directly.
		DataSpawnItem item_data = data as DataSpawnItem;

		GuUtil.XYZ(item.TransformRef, item_data.GetIngameSpawnPos().x, 0.5f, item_data.GetIngameSpawnPos().z);
		
		item.SetOperation(true);
	}
	
	Item GetAvailableStar2()
	{
		for (int i = 0; i < listStar2.Count; i++)
		{
			if (listStar2[i].IsOperation == false)
			{
				return listStar2[i];
			}
		}
		return null;
	}
	
	public void SpawnStar2(DataSpawnBase data)
	{
		Item item = GetAvailableStar2();
		
		if( null == item )
			return;

		DataSpawnItem item_data = data as DataSpawnItem;

		GuUtil.XYZ(item.TransformRef, item_data.GetIngameSpawnPos().x, 0.5f, item_data.GetIngameSpawnPos().z);
		
		item.SetOperation(true);
	}
	
	Item GetAvailableStar3()
	{
		for (int i = 0; i < listStar3.Count; i++)
		{
			if (listStar3[i].IsOperation == false)
			{
				return listStar3[i];
			}
		}
		return null;
	}
	
	public void SpawnStar3(DataSpawnBase data)
	{
		Item item = GetAvailableStar3();
		
		if( null == item )
			return;

		DataSpawnItem item_data = data as DataSpawnItem;

		GuUtil.XYZ(item.TransformRef, item_data.GetIngameSpawnPos().x, 0.5f, item_data.GetIngameSpawnPos().z);
		
		item.SetOperation(true);
	}

	/// <summary>
	/// Single-instance items are moved and switched on even when already active, so a second spawn
	/// relocates the one that is already showing.
	/// </summary>
	public void SpawnAttack(DataSpawnBase data)
	{
		DataSpawnItem item_data = data as DataSpawnItem;
		GuUtil.XYZ(attackSrc.TransformRef, item_data.GetIngameSpawnPos().x, 0.5f, item_data.GetIngameSpawnPos().z);
		attackSrc.SetOperation(true);
	}
	
	public void SpawnMagnet(DataSpawnBase data)
	{
		DataSpawnItem item_data = data as DataSpawnItem;
		GuUtil.XYZ(magnetSrc.TransformRef, item_data.GetIngameSpawnPos().x, 0.5f, item_data.GetIngameSpawnPos().z);
		magnetSrc.SetOperation(true);
	}
	
	public void SpawnHeart(DataSpawnBase data)
	{
	DataSpawnItem item_data = data as DataSpawnItem;
			GuUtil.XYZ(heartSrc.TransformRef, item_data.GetIngameSpawnPos().x, 0.5f, item_data.GetIngameSpawnPos().z);
			heartSrc.SetOperation(true);
	}
	
	public void SpawnPass(DataSpawnBase data)
	{
		// Once ChangePlayer has set IsPlayerChanged, pass items are no longer spawned.
		if (InGameHelper.IsPlayerChanged)
		{
			return;
		}
		
		DataSpawnItem item_data = data as DataSpawnItem;
		
		GuUtil.XYZ(passSrc.TransformRef, item_data.GetIngameSpawnPos().x, 0.5f, item_data.GetIngameSpawnPos().z);
		passSrc.SetOperation(true);
	}
	
	/// <summary>
	/// Called by InGameMain.GoToLobby to switch off every pooled and single item.
	/// </summary>
	public void SetAllOperationFalse()
	{
		for(int i = 0; i < listAll.Count; ++i)
		{
			listAll[i].SetOperation(false);
		}
	}
}
