/*
 * Holds settings for one terrain texture layer: its index, a source alpha texture, the colour
 * channel to read, an offset and a force flag; Reset takes the Terrain on the same object.
 */
using UnityEngine;

public class TerrainTexture : MonoBehaviour {
    public int terrainTextureIndex;
    public Texture2D alphaMapTexture;
    public ChanelMask targetMask = ChanelMask.R;
    public Terrain terrain;
    public float addjustOffset = 0;
    public bool forceCheck = false;
    public void Reset() {
        terrain = GetComponent<Terrain>();
    }
    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
    }

    public enum ChanelMask {
        R = 0,
        G = 1,
        B = 2,
        A = 3,
    }
}
