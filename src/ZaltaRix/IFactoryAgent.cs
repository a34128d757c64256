/*
 * Abstract per-item-type factory: it maps an item to an asset path, allocates GameObjects from a
 * ResourceLayer and frees them.
 */
using UnityEngine;  
  
namespace ZaltaRix  
{  
    public abstract class IFactoryAgent<T>  
    {  
        public abstract string GetAssetPath(T item_type);  
        public abstract GameObject Alloc(T item_type, ResourceLayer res_layer, string asset_path);  
        public abstract void Free(T item_type, GameObject game_object);  
    }  
}
