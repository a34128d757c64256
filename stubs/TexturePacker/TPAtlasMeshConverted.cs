// Stand-in for TPAtlasMeshConverted, the TexturePacker atlas helper that caches meshes converted for atlas
// sprites: only its static Clear. The stand-in converts and caches no meshes, so there is nothing to clear.
public static class TPAtlasMeshConverted
{
	public static void Clear()
	{
	}
}
