using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using UnityEngine;
using Xunit;

using Syrorex.Common;

namespace Game.Tests
{
	[Collection("EngineLoop")]
	public class SpawnTests : TestGame
	{
		// The game state a turn is in while the player runs.
		private class RunningState : GameStateBase
		{
			public RunningState()
			{
				GameStateType = GAME_STATE_TYPE.RUN;
			}
		}

		// The npc prefab as it is built in the editor: every action with its animation states, each
		// state named after its field ("idle", "run", "tumble", ...), and no colliders.
		private static GameObject NpcPrefab()
		{
			GameObject prefab = Resources.RegisterPrefab("05_npc/npc_basic", typeof(Npc), typeof(Animation));
			Npc npc = prefab.GetComponent<Npc>();
			npc.npcResType = NPC_RES_TYPE.NORMAL;
			npc.collides = new Collider[0];
			npc.collideBases = new CollideBase[0];
			npc.curAction = new NpcActionBase();

			foreach (FieldInfo action_field in typeof(Npc).GetFields())
			{
				Type action_type = action_field.FieldType;
				if (!typeof(NpcActionBase).IsAssignableFrom(action_type) || action_type == typeof(NpcActionBase))
					continue;

				object action = Activator.CreateInstance(action_type);
				foreach (FieldInfo state_field in action_type.GetFields())
				{
					if (!typeof(AniStateBase).IsAssignableFrom(state_field.FieldType))
						continue;
					AniStateBase state = (AniStateBase)Activator.CreateInstance(state_field.FieldType);
					state.ani_type = state_field.Name;
					state.ani_clip_name = state_field.Name;
					state_field.SetValue(action, state);
				}
				action_field.SetValue(npc, action);
			}
			return prefab;
		}

		// An item manager with one source object per item kind, as in the in-game scene.
		private static GameObject ItemManagerPrefab()
		{
			GameObject prefab = Resources.RegisterPrefab("test/item_manager", typeof(ItemManager));
			ItemManager manager = prefab.GetComponent<ItemManager>();
			var sources = new (string field, ITEM_TYPE type)[]
			{
				("coinSrc", ITEM_TYPE.COIN), ("star1Src", ITEM_TYPE.STAR1), ("star2Src", ITEM_TYPE.STAR2),
				("star3Src", ITEM_TYPE.STAR3), ("attackSrc", ITEM_TYPE.ATTACK), ("magnetSrc", ITEM_TYPE.MAGNET),
				("heartSrc", ITEM_TYPE.HEART), ("passSrc", ITEM_TYPE.PASS),
			};
			foreach (var source in sources)
			{
				Item item = EngineLoop.AddPrefabChild(prefab, source.field, typeof(Item)).GetComponent<Item>();
				item.itemType = source.type;
				item.renderers = new Renderer[0];
				typeof(ItemManager).GetField(source.field).SetValue(manager, item);
			}
			return prefab;
		}

		private static void RunToEnd(IEnumerator routine)
		{
			while (routine.MoveNext())
			{
			}
		}

		private static List<Vector3> Positions(IEnumerable<Transform> transforms)
		{
			return transforms.Select(t => t.position).OrderBy(p => p.z).ThenBy(p => p.x).ToList();
		}

		private static void AssertSamePositions(IList<Vector3> expected, IList<Vector3> actual)
		{
			Assert.Equal(expected.Count, actual.Count);
			for (int i = 0; i < expected.Count; i++)
			{
				Assert.True((expected[i] - actual[i]).sqrMagnitude < 1e-6f,
					string.Format("expected {0}, got {1}", expected[i], actual[i]));
			}
		}

		[Fact]
		public void ShippedBlocksSpawnTheirNpcsAndItemsWhereTheBlocksPlaceThem()
		{
			// The in-game root; the references the scene would wire (SpawnObjectAgent, CustomMission,
			// DevInspector, ...) are filled with blank objects.
			GameObject root = (GameObject)UnityEngine.Object.Instantiate(Resources.RegisterPrefab("test/ingame_root", typeof(InGameMain)));
			InGameMain main = root.GetComponent<InGameMain>();
			SoccerPlayer pc = new GameObject("player1").AddComponent<SoccerPlayer>();
			typeof(InGameMain).GetProperty("CurPC").SetValue(main, pc);
			typeof(InGameMain).GetField("curGameState", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(main, new RunningState());

			new GameObject("delay_call").AddComponent<DelayFunCallScale>();
			new GameObject("ShadowManager").AddComponent<ShadowManager>();

			NpcManager npc_manager = new GameObject("NpcManager").AddComponent<NpcManager>();
			GameObject npc_prefab = NpcPrefab();
			for (int i = 0; i < 10; i++)
			{
				Npc npc = ((GameObject)UnityEngine.Object.Instantiate(npc_prefab)).GetComponent<Npc>();
				// The shadow is taken from ShadowManager's pool at run time; the prefab holds none.
				npc.shadow = null;
				npc.SetOperation(false);
				npc_manager.listNpc.Add(npc);
			}

			ItemManager item_manager = ((GameObject)UnityEngine.Object.Instantiate(ItemManagerPrefab())).GetComponent<ItemManager>();
			RunToEnd(item_manager.LoadInit());

			SpawnObjectAgent agent = main.SpawnObjectAgent;
			agent.SetData("1_1", "1_2");

			// The player runs the course from the start line; the agent spawns what the player reaches.
			for (float z = Constant_Normal.PLAYER_START_POS.z; z <= 130f; z += 0.5f)
			{
				pc.transform.position = new Vector3(0f, 0f, z);
				agent.Process();
			}

			// Lanes 0-4 lie at x -4..4; the second block (1_2) starts 60 further on.
			var expected_npcs = new List<Vector3>
			{
				new Vector3(-2f, 0f, 30f),   // 1_1 stopped, lane 1, distance 30
				new Vector3(2f, 0f, 45f),    // 1_1 stopped, lane 3, distance 45
				new Vector3(0f, 0f, 55f),    // 1_1 normal, lane 2, distance 55
				new Vector3(-4f, 0f, 80f),   // 1_2 stopped, lane 0, distance 20
				new Vector3(0f, 0f, 100f),   // 1_2 one step aside, lane 2, distance 40
				new Vector3(4f, 0f, 118f),   // 1_2 normal, lane 4, distance 58
			};
			var expected_items = new List<Vector3>
			{
				new Vector3(0f, 0.5f, 10f),  // 1_1 coins, lane 2
				new Vector3(0f, 0.5f, 12f),
				new Vector3(0f, 0.5f, 14f),
				new Vector3(-4f, 0.5f, 20f), // 1_1 star1, lane 0
				new Vector3(-2f, 0.5f, 68f), // 1_2 coins, lane 1
				new Vector3(-2f, 0.5f, 70f),
				new Vector3(2f, 0.5f, 90f),  // 1_2 star2, lane 3
				new Vector3(0f, 0.5f, 108f), // 1_2 star3, lane 2
			};

			List<Npc> spawned_npcs = npc_manager.listNpc.Where(n => n.IsOperation).ToList();
			AssertSamePositions(expected_npcs, Positions(spawned_npcs.Select(n => n.TransformRef)));

			List<Item> spawned_items = item_manager.listAll.Where(it => it.IsOperation).ToList();
			AssertSamePositions(expected_items, Positions(spawned_items.Select(it => it.TransformRef)));

			// Each kind comes from its own pool: five coins, one of each star.
			Assert.Equal(5, spawned_items.Count(it => it.itemType == ITEM_TYPE.COIN));
			Assert.Equal(1, spawned_items.Count(it => it.itemType == ITEM_TYPE.STAR1));
			Assert.Equal(1, spawned_items.Count(it => it.itemType == ITEM_TYPE.STAR2));
			Assert.Equal(1, spawned_items.Count(it => it.itemType == ITEM_TYPE.STAR3));

			// Nothing is spawned before the player comes within reach of it: on a new turn over the
			// same blocks, a player 20 short of the first coin (at 10) sees only that coin.
			agent.SetData("1_1", "1_2");
			pc.transform.position = new Vector3(0f, 0f, -10f);
			agent.Process();
			Assert.Empty(npc_manager.listNpc.Where(n => n.IsOperation));
			AssertSamePositions(expected_items.Take(1).ToList(),
				Positions(item_manager.listAll.Where(it => it.IsOperation).Select(it => it.TransformRef)));
		}
	}
}
