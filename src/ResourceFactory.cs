/*
 * Caches assets loaded through Unity's Resources, grouped by layer, and unpacks the table archive
 * into a TdbManager. Load checks the layer's dictionary by file name and calls Resources.Load only
 * on a miss, so repeated loads of a name within a layer return one object. Unload drops a layer's
 * whole dictionary at once. LoadTables reads a fixed header, decompresses the rest with LZF and
 * hands the stream to a new TdbManager.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using System.Security.Cryptography;
using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common;
using ZaltaRix.SoccerKingLeague.Common.TDB;

public class ResourceFactory : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy. The factory agents reach Load through instance, so
    /// this component must be awake before they allocate.
    /// </summary>
    public static ResourceFactory Inst { get; protected set; }
    public static ResourceFactory GetInstance()
    {
        return Inst;
    }

    public static ResourceFactory instance
    {
        get { return Inst; }
    }

    public TdbManager TableManager
    {
        get
        {
            return _table_manager;
        }
    }

    public string TdbVersionKey
    {
        get
        {
            return _tdb_version_key;
        }
    }

    private class ResourceLayerItem
    {
        /// <summary>
        /// Keyed by the exact filename string. The requested type is not part of the key, so
        /// loading a cached name with another type returns the first object.
        /// </summary>
        public Dictionary<string, UnityEngine.Object> _resources = new Dictionary<string, UnityEngine.Object>();
    }

    private TdbManager _table_manager;
    private string _tdb_version_key;
    Dictionary<ResourceLayer, ResourceLayerItem> _layered_resource = new Dictionary<ResourceLayer, ResourceLayerItem>();

    //-------------------------------------------------------------------------
    void Awake()
    {
        Inst = this;
    }

    void OnDestroy()
    {
        Inst = null;
    }

    /// <summary>
    /// 리소스 로드
    /// </summary>
    /// <param name="res_layer"></param>
    /// <param name="filename"></param>
    /// <returns></returns>
    public UnityEngine.Object Load(ResourceLayer res_layer, string filename)
    {
        // Defaults the type to GameObject, which the prefab agents cast the result to.
        return Load(res_layer, filename, typeof(GameObject));
    }

    /// <summary>
    /// 리소스를 로드
    /// </summary>
    /// <param name="res_layer">해당 리소스가 소속되는 레이어</param>
    /// <param name="filename">파일이름</param>
    /// <param name="system_type_instance">리소스 타입</param>
    /// <returns></returns>
    public UnityEngine.Object Load(ResourceLayer res_layer, string filename, Type system_type_instance )
    {
        // 레이어별 리소스
        ResourceLayerItem layer;
        if ( _layered_resource.TryGetValue(res_layer, out layer) )
        {
            // 이미 로드된 리소스 인지 확인
            UnityEngine.Object asset_resource;
            if ( layer._resources.TryGetValue(filename, out asset_resource) )
            {
                return asset_resource;
            }

            // 리소스가 없다면 로드
            asset_resource = Resources.Load(filename, system_type_instance);
            // Unity's bool conversion is false for a null result, so a failed load is not cached
            // and the next call retries Resources.Load.
            if (asset_resource)
            {
                layer._resources.Add(filename, asset_resource);
            }

            return asset_resource;
        }
        // The layer entry is registered even when the load below fails, so GetCount then reports 0
        // for an existing layer.
        layer = new ResourceLayerItem();
        _layered_resource.Add(res_layer, layer);


        // 리소스가 없다면 로드
        UnityEngine.Object asset_res = Resources.Load(filename, system_type_instance);
        if (asset_res)
        {
            layer._resources.Add(filename, asset_res);
        }

        return asset_res;
    }


    /// <summary>
    /// 해당 레이어의 리소스를 모두 해제
    /// </summary>
    /// <param name="res_layer"></param>
		public void Unload(ResourceLayer res_layer)
		{
			ResourceLayerItem layer;
			if (_layered_resource.TryGetValue(res_layer, out layer))
			{
				// Only the references held here are dropped. The next Load into this layer starts
				// from an empty cache.
				layer._resources.Clear();
                _layered_resource.Remove(res_layer);
            }
		}

	/// <summary>
	/// 해당 레이어에 로드된 리소스의 개수 반환
	/// </summary>
	/// <param name="res_layer"></param>
	/// <returns></returns>
	public int GetCount(ResourceLayer res_layer)
    {
        ResourceLayerItem layer;
        if (_layered_resource.TryGetValue(res_layer, out layer))
        {
            return layer._resources.Count;
        }
        return 0;
    }

    /// <summary>
    /// 해당 레이어에 해당 이름 리소스가 있는지 검사
    /// </summary>
    /// <param name="res_layer">리소스 레이어</param>
    /// <param name="filename">파일이름</param>
    /// <returns></returns>
    public bool IsHaveResource(ResourceLayer res_layer, string filename)
    {
        ResourceLayerItem layer;
        UnityEngine.Object obj;
        if(_layered_resource.TryGetValue(res_layer, out layer))
        {
            if(layer._resources.TryGetValue(filename, out obj))
            {
                return true;
            }
        }
        return false;
    }

    public void LoadTables()
    {
        var load_start = DateTime.Now;
        TextAsset archive = Resources.Load("02_system/02_tables/tdb_struct") as TextAsset;
        // With no archive nothing is read, and TableManager keeps its previous value, which is
        // null before any load.
        if(archive != null)
        {
            byte[] bytes = archive.bytes;

            // The first 32 bytes become 64 uppercase hex characters with the dashes removed. For
            // example, bytes 0x0A 0xFF give "0A-FF" and then "0AFF".
            _tdb_version_key = BitConverter.ToString(bytes, 0, 32).Replace("-", string.Empty);
                        // A 4-byte int at offset 32, read in the platform's byte order, gives the
                        // payload length. The payload starts at offset 36.
                        int remainByteLength = BitConverter.ToInt32(bytes, 32);

            byte[] total_compress_bytes = new byte[remainByteLength];
            System.Buffer.BlockCopy(bytes, 36, total_compress_bytes, 0, remainByteLength);

            var decompressed_bytes = LibLZF.CLZF2.Decompress(total_compress_bytes);

            using (MemoryStream stream = new MemoryStream(decompressed_bytes, 0, decompressed_bytes.Length, false, true))
            {
                _table_manager = new TdbManager();
                _table_manager.LoadClassBinaryTable(stream, false);
                stream.Close();
            }
        }
    }
}
