/*
 * Reshapes a terrain heightmap to follow the colliders of this object and its children.
 * SetTerrainPlane reads the whole height array and casts a vertical ray through every heightmap
 * sample. It keeps the top or bottom hit on an own collider and passes that height to
 * CheckTerrainHeightValue. That method converts the height to heightmap space and writes it if the
 * index is in range and the setter mode allows it. Conversions between world and heightmap space
 * divide or multiply by heightmapScale, and all changes go back in a single SetHeights call.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;

public class TerrainPlaneSetter : MonoBehaviour {
    public Terrain targetTerrain;
    public bool cancelFlag;
    public float currentProcess;
    public TerrainSetterMode setterMode;
    public float availablePointHighAdjustOffset;
    public TerrainColliderDetectFace detectFace;
    public float detectHighOffset = 1000f;
    public int processMinCount = 50000000;
    public bool showDebug = true;
    /// <summary>
    /// 目标xz轴单位长度
    /// </summary>
    /// <value>The target unit.</value>
    public Vector3 targetUnit {
        get {
            return targetTerrain.terrainData.heightmapScale;
        }
    }
    public void Reset() {
        targetTerrain = Terrain.activeTerrain;
    }

    /// <summary>
    /// Writes into heights[z, x] in place and returns the same array; the row index is the terrain
    /// z sample. Heights are normalized, so applyHighOffset is divided by heightmapScale.y first.
    /// Example: with heightmapScale.y 600, a hit at local y 300 and an offset of 6 give 0.5 + 0.01
    /// = 0.51.
    /// </summary>
    public float[,] CheckTerrainHeightValue(float[,] heights, ref Vector3 worldPosition, float applyHighOffset, TerrainSetterMode mode = TerrainSetterMode.TargetHeight) {
        var position = WorldToTerrainPostion(worldPosition);

        if (IsAvailableIndex(position.x, targetTerrain.terrainData.heightmapResolution) && IsAvailableIndex(position.z, targetTerrain.terrainData.heightmapResolution) && IsAvailableHeight(position + Vector3.up * WorldHeightToTerrainHeight(applyHighOffset), mode)) {
            heights[(int) position.z, (int) position.x] = position.y + WorldHeightToTerrainHeight(applyHighOffset);
        }
        return heights;
    }

    /// <summary>
    /// TargetHeight always allows the write. OnlyIncreaseHeight allows it only when the current
    /// height is below the proposed one, and OnlyDecreaseHeigh only when it is above; equal heights
    /// are never written in those two modes. The check reads terrainData, so during SetTerrainPlane
    /// it compares against the heights from before the run.
    /// </summary>
    public bool IsAvailableHeight(Vector3 terrainPosition, TerrainSetterMode mode = TerrainSetterMode.TargetHeight) {
        bool available = false;
        if (available == false && mode == TerrainSetterMode.TargetHeight) {
            available = true;
            return available;
        }
        var heightValue = GetTerrainHeight((int) terrainPosition.x, (int) terrainPosition.z);
        if (available == false && (mode == TerrainSetterMode.OnlyIncreaseHeight && heightValue < terrainPosition.y)) {
            available = true;
        }
        if (available == false && (mode == TerrainSetterMode.OnlyDecreaseHeigh && heightValue > terrainPosition.y)) {
            available = true;
        }
        return available;
    }

    /// <summary>
    /// Accepts 0 up to resolution - 1; with resolution 513, index 512 passes while 513 and -1 fail.
    /// </summary>
    public static bool IsAvailableIndex(float value, int heightmapResolution) {
        if (value >= 0 && value < heightmapResolution) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// world center position value to terrain postionvalue
    /// </summary>
    /// <param name="worldPosition">World position.</param>
    public Vector3 WorldToTerrainPostion(Vector3 worldPosition) {
        var localPosition = targetTerrain.transform.InverseTransformPoint(worldPosition);

        localPosition = new Vector3(Mathf.RoundToInt(localPosition.x / targetUnit.x), localPosition.y / targetUnit.y, Mathf.RoundToInt(localPosition.z / targetUnit.z));
        return localPosition;
    }

    /// <summary>
    /// terrain xy position to world center pose
    /// </summary>
    /// <returns>The to world position.</returns>
    /// <param name="x">The x coordinate.</param>
    /// <param name="y">The y coordinate.</param>
    public Vector3 TerrainToWorldPosition(int x, int y) {
        var position = new Vector3(x, GetTerrainHeight(x, y), y);
        return TerrainToWorldPosition(position);
    }

    public float WorldHeightToTerrainHeight(float worldHeight) {
        return worldHeight / targetUnit.y;
    }

    public float TerrainHeightToWorldHeight(float terrainHeight) {
        return terrainHeight * targetUnit.y;
    }

    private float GetTerrainHeight(int x, int y) {
        return GetTerrainHeight(targetTerrain.terrainData, x, y);
    }

    public static float GetTerrainHeight(TerrainData terrainData, int x, int y) {
        // Returns the stored normalized height of one sample; x is the column and y the row.
        return terrainData.GetHeights(x, y, 1, 1)[0, 0];
    }

    /// <summary>
    /// convert terrain position height to world position height.
    /// </summary>
    /// <returns>The to world position.</returns>
    /// <param name="position">Position.</param>
    public Vector3 TerrainToWorldPosition(Vector3 terrainPosition) {
        var localPosition = new Vector3(terrainPosition.x * targetUnit.x, terrainPosition.y * targetUnit.y, terrainPosition.z * targetUnit.z);
        return targetTerrain.transform.TransformPoint(localPosition);
    }

    [ContextMenu("SetTerrainPlane")]
    public void SetTerrainPlane() {
        if (targetTerrain == null) {
            Debug.LogError("Error terrain is null");
            return;
        }
        var terrainData = targetTerrain.terrainData;
        var resolution = terrainData.heightmapResolution;
        var heights = terrainData.GetHeights(0, 0, resolution, resolution);
        // UpFace casts downward from detectHighOffset above the sample, and DownFace casts upward
        // from below. Both rays span 2 * detectHighOffset, so colliders farther than
        // detectHighOffset from the current surface are not hit.
        var direction = detectFace == TerrainColliderDetectFace.UpFace ? -Vector3.up : Vector3.up;
        for (int y = 0; y < resolution; y++) {
            for (int x = 0; x < resolution; x++) {
                var worldPosition = TerrainToWorldPosition(x, y);
                var found = false;
                var heightValue = 0f;
                foreach (var hit in Physics.RaycastAll(worldPosition - direction * detectHighOffset, direction, detectHighOffset * 2)) {
                    if (IsAvailableCollider(hit)) {
                        // The first valid hit sets the height; later hits are merged by
                        // CheckFacePoint, keeping the highest for UpFace and the lowest for
                        // DownFace.
                        heightValue = found ? CheckFacePoint(heightValue, hit.point.y, detectFace) : hit.point.y;
                        found = true;
                    }
                }
                if (found) {
                    worldPosition.y = heightValue;
                    CheckTerrainHeightValue(heights, ref worldPosition, availablePointHighAdjustOffset, setterMode);
                }
            }
        }
        // One write after all samples; the terrain itself is unchanged until here.
        terrainData.SetHeights(0, 0, heights);
    }

    public float CheckFacePoint(float heightValue, float tempValue, TerrainColliderDetectFace faceValue) {
        if (faceValue == TerrainColliderDetectFace.UpFace) {
            heightValue = Mathf.Max(heightValue, tempValue);
        } else {
            heightValue = Mathf.Min(heightValue, tempValue);
        }
        return heightValue;
    }

    private bool IsAvailableCollider(RaycastHit hit) {
        bool available = false;
        // Only hits on this object's own collider or on a descendant's collider count; all other
        // colliders are ignored.
        if (hit.collider.transform == this.transform) {
            available = true;
        } else if (hit.collider.transform.IsChildOf(this.transform)) {
            available = true;
        }
        return available;
    }

    public enum TerrainColliderDetectFace {
        UpFace,
        DownFace,
    }

    public enum TerrainSetterMode {
        TargetHeight,
        OnlyIncreaseHeight,
        OnlyDecreaseHeigh,
    }
}
