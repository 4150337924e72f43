using UnityEngine;

public class TerrainSurface : MonoBehaviour {

	/// <summary>
	/// Returns one weight per terrain texture layer at the alphamap cell under worldPos. Returns
	/// null when there is no active terrain or no terrain data.
	/// </summary>
	public static float[] GetTextureMix (Vector3 worldPos)
	{
		Terrain terrain = Terrain.activeTerrain;
		if(terrain == null){
			return (null);
		}
		TerrainData terrainData = terrain.terrainData;
		Vector3 terrainPos = terrain.transform.position;
		if(terrainData == null){
			return (null);
		}
		// Offset from the terrain origin, as a fraction of terrain size, scaled to alphamap
		// resolution. For example, 50 units into a 100-unit terrain with a 512-wide alphamap gives
		// column 256. A position off the terrain or on its far edge takes the nearest cell.
		int mapX = Mathf.Clamp((int)(((worldPos.x - terrainPos.x) / terrainData.size.x) * terrainData.alphamapWidth), 0, terrainData.alphamapWidth - 1);
		int mapZ = Mathf.Clamp((int)(((worldPos.z - terrainPos.z) / terrainData.size.z) * terrainData.alphamapHeight), 0, terrainData.alphamapHeight - 1);
		
		float[,,] splatmapData = terrainData.GetAlphamaps(mapX,mapZ,1,1);

		float[] cellMix = new float [splatmapData.GetUpperBound(2) + 1];
		
		for(int n=0 ; n<cellMix.Length ; n++){
			cellMix[n] = splatmapData[0,0,n];
		}
		return cellMix;
	}

	// access this function to get the index of the dominant texture on the active terrain at given worldPos
	// returns the index so that you can collect appropriate info from the relevant array - eg: groundType
	public static int GetMainTexture (Vector3 worldPos)
	{
		float[] mix = GetTextureMix(worldPos);
		// On ties the lower index wins; an all-zero mix, or no terrain, returns 0.
		if(mix == null){
			return (0);
		}
		float maxMix = 0;
		int maxIndex = 0;

		// loop through each mix value and find the maximum
		for(int n=0 ; n<mix.Length ; n++) {
			if(mix[n] > maxMix) {
				maxIndex = n;
				maxMix = mix[n];
			}
		}
		return (maxIndex);
	}
}
