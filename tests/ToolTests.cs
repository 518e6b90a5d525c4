using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using C = TransformAdjustCalculation;
using M = TerrainPlaneSetter.TerrainSetterMode;
using F = TerrainPlaneSetter.TerrainColliderDetectFace;

public class ToolTests {
    public ToolTests() { StandIn.Reset(); }

    static T Add<T>(string n = "o") where T : Component { return new GameObject(n).AddComponent<T>(); }
    static Vector3 V(float x, float y, float z) { return new Vector3(x, y, z); }
    /// <summary>
    /// Compares by distance, so a small float drift passes, and the failure message shows both
    /// vectors.
    /// </summary>
    static void Eq(Vector3 e, Vector3 a) { Assert.True((e - a).magnitude < 1e-3f, e + " != " + a); }
    /// <summary>
    /// Compares only red, green and blue; alpha is ignored.
    /// </summary>
    static void EqRgb(Color e, Color a) { Eq(V(e.r, e.g, e.b), V(a.r, a.g, a.b)); }
    static void Frames(int n) { for (int i = 0; i < n; i++) StandIn.Frame(); }
    /// <summary>
    /// Sets the operation and operand before each Adjust call, because Adjust reads both fields
    /// when it runs.
    /// </summary>
    static void Adj(TransformAdjust a, C c, Vector3 v) { a.targetCaculation = c; a.adjustValue = v; a.Adjust(); }
    /// <summary>
    /// Writes 1 for each dot using the chosen sprite. For example, "010" means only the second dot
    /// is marked.
    /// </summary>
    static string Marks(PagePoint1 p) { return string.Concat(p.points.Select(i => i.sprite == p.choosePoint ? 1 : 0)); }
    /// <summary>
    /// Only the index count is set: n triangles means 3n indices, all zero.
    /// </summary>
    static Mesh Tri(int n) { Mesh m = new Mesh(); m.triangles = new int[n * 3]; return m; }
    [Fact] public void LampCull() {
        // After one frame the projector starts disabled, then follows the visible and invisible
        // callbacks.
        LampCull l = Add<LampCull>(); l.light = l.gameObject.AddComponent<Projector>(); Frames(1);
        Assert.False(l.light.enabled); l.SendMessage("OnBecameVisible"); Assert.True(l.light.enabled);
        l.SendMessage("OnBecameInvisible"); Assert.False(l.light.enabled);
    }
    [Fact] public void LightAndPaiTween() {
        Light l = Add<LightChange>().gameObject.AddComponent<Light>();
        Material m = Add<Pai>().gameObject.AddComponent<Renderer>().material; m.color = Color.red; Frames(25);
        // Cumulative frame checkpoints are 25, 40, 50, 75, 80 and 100. The light cycles red,
        // green, blue, then green again. The material passes half white around frame 40 and is red
        // at frame 80.
        EqRgb(Color.red, l.color); Frames(15); EqRgb(Color.white * 0.5f, m.color); Frames(10); EqRgb(Color.green, l.color);
        Frames(25); EqRgb(Color.blue, l.color); Frames(5); EqRgb(Color.red, m.color); Frames(20); EqRgb(Color.green, l.color);
    }
    [Fact] public void PagePointDots() {
        PagePoint1 p = Add<PagePoint1>(); PageSelect s = p.selector = p.gameObject.AddComponent<PageSelect>();
        s.maxPage = 3; s.nowPage = 1; p.choosePoint = new Sprite(); p.positionOffset = new Vector2(5, 0); Frames(5);
        // No dots exist after 5 frames; three exist after 7. nowPage 1 marks index 1, and nowPage
        // 2 marks index 2.
        Assert.Empty(p.points); Frames(2); Assert.Equal(3, p.transform.childCount); Assert.Equal("010", Marks(p));
        Eq(V(25, 0, 0), p.points[2].transform.localPosition); s.nowPage = 2; Frames(1);
        Assert.Equal("001", Marks(p));
    }
    [Fact] public void UITweenShowHide() {
        ToggleItem t = Add<ToggleItem>(); t.tweenItemRoot = t.transform;
        t.itemType = ToggleItem.ItemType.LocalPosition; t.showValue = V(100, 0, 0); UITween u = Add<UITween>();
        u.tweenName = "w"; u.items.Add(t); UITween.ShowTween("w"); Frames(3);
        // Three frames into showing toward 100, the item is at 30. One frame after hiding, it is
        // at 80. SetTweenTarget then snaps it straight to the hidden value of 0.
        Eq(V(30, 0, 0), t.transform.localPosition); Frames(10); UITween.HideTween("w"); Frames(1);
        Eq(V(80, 0, 0), t.transform.localPosition); UITween.SetTweenTarget("w");
        Eq(V(0, 0, 0), t.transform.localPosition);
    }
    [Fact] public void AdjustAndUndo() {
        TransformAdjust a = Add<TransformAdjust>(); Transform t = a.transform;
        t.SetParent(new GameObject().transform); t.parent.position = V(10, 0, 0); t.localPosition = V(1, 0, 0);
        // Trace: (1,0,0) plus (1,2,3) gives (2,2,3). Times 2 gives (4,4,6). Divided by (2,0,3)
        // gives (2,4,2), with y left at 4 where the divisor is 0. Undo restores only the state
        // before the divide.
        Adj(a, C.add, V(1, 2, 3)); Eq(V(2, 2, 3), t.localPosition); Adj(a, C.multiply, V(2, 2, 2));
        Eq(V(4, 4, 6), t.localPosition); Adj(a, C.Divide, V(2, 0, 3)); Eq(V(2, 4, 2), t.localPosition);
        // In world space, SetValue of x 5 under a parent at x 10 gives a local x of -5.
        a.UndoLastAdjust(); Eq(V(4, 4, 6), t.localPosition); a.targetSpace = TransformAdjustSpace.World; Adj(a, C.SetValue, V(5, 0, 0));
        Eq(V(-5, 0, 0), t.localPosition); a.targetProperties = TransformProperties.Rotaition;
        Adj(a, C.add, V(0, 90, 0)); Eq(V(0, 90, 0), t.rotation.eulerAngles);
        a.targetProperties = TransformProperties.Scale; Adj(a, C.multiply, V(2, 3, 4)); Eq(V(2, 3, 4), t.localScale);
    }
    [Fact] public void AdjustRandomInRange() {
        TransformAdjustRandom r = Add<TransformAdjustRandom>(); r.randomStartValue = V(1, 2, 3);
        r.randomEndValue = V(2, 4, 6); Frames(1); HashSet<float> xs = new HashSet<float>();
        for (int i = 0; i < 10; i++) {
            Vector3 p = r.transform.localPosition; xs.Add(p.x);
            // Each axis must stay inside its own start-to-end range. Across ten draws, at least
            // two different x values must appear.
            Assert.True(p.x >= 1 && p.x <= 2 && p.y >= 2 && p.y <= 4 && p.z >= 3 && p.z <= 6);
            r.transform.localPosition = Vector3.zero; r.RandomValue();
        }
        Assert.True(xs.Count > 1);
    }
    [Fact] public void CenterTrack() {
        TransformCenterPositionTrack c = Add<TransformCenterPositionTrack>(); c.centerTransform = c.transform;
        foreach (Vector3 p in new[] { V(0, 0, 0), V(4, 2, -2), V(2, 6, 8) }) {
            Transform i = new GameObject().transform; i.position = p; c.itemList.Add(i);
        }
        // The tracker follows the centre of the bounding box, not the mean. The x range 0..4, y
        // range 0..6 and z range -2..8 give (2,3,3). Moving the first item to x -4 changes only x,
        // to 0.
        Frames(1); Eq(V(2, 3, 3), c.transform.position); c.itemList[0].position = V(-4, 0, 0); Frames(1);
        Eq(V(0, 3, 3), c.transform.position);
    }
    [Fact] public void TrackWithFlags() {
        TransformTrack k = Add<TransformTrack>();
        Transform t = k.transform, g = new GameObject().transform, p = new GameObject().transform;
        k.currentPositionTransform = k.currentRotationTransform = t;
        k.targetTrackPositionTransform = k.targetTrackRotationTransform = g; p.position = V(10, 0, 0);
        p.rotation = Quaternion.Euler(0, 10, 0); g.SetParent(p); g.localPosition = V(2, 3, 4);
        g.localRotation = Quaternion.Euler(0, 30, 0); t.position = V(1, 1, 1); k.trackPositionFlag = V(2, 0, 1);
        // The flags (2,0,1) double the target's world x, keep this object's own y of 1, and copy
        // z. World rotation adds the parent's 10 and the child's 30 to give 40.
        Frames(1); Vector3 w = g.position; Eq(V(w.x * 2, 1, w.z), t.position);
        Eq(V(0, 40, 0), t.rotation.eulerAngles); k.trackPositionUseLocalSpace = k.trackRotationUseLocalSpace = true;
        // In local space, the target's local (2,3,4) becomes (4,1,4), and the local rotation is
        // just the child's 30.
        Frames(1); Eq(V(4, 1, 4), t.localPosition); Eq(V(0, 30, 0), t.localRotation.eulerAngles);
    }
    [Fact] public void TriangleCount() {
        TriangleCounter c = Add<TriangleCounter>("Car:9"); c.gameObject.AddComponent<MeshFilter>().sharedMesh = Tri(2);
        c.gameObject.AddComponent<SkinnedMeshRenderer>().sharedMesh = Tri(1);
        GameObject a = new GameObject(), b = new GameObject(); a.transform.SetParent(c.transform);
        b.transform.SetParent(a.transform); a.AddComponent<MeshFilter>().sharedMesh = Tri(3);
        b.AddComponent<SkinnedMeshRenderer>().sharedMesh = b.AddComponent<MeshFilter>().sharedMesh = Tri(2); b.SetActive(false); c.CountTriangle();
        // The text before the colon is kept and the count is appended. Own meshes give 2+1=3.
        // Adding the active child gives 3 more, for 6. Including the inactive grandchild counts
        // its shared mesh twice, 2+2, for 10.
        Assert.Equal("Car:3", c.name); c.includeChildrend = true; c.CountTriangle(); Assert.Equal("Car:6", c.name);
        c.includeInactive = true; c.CountTriangle(); Assert.Equal("Car:10", c.name);
    }
    [Fact] public void TerrainSetter() {
        TerrainPlaneSetter s = Add<TerrainPlaneSetter>(); Terrain tr = s.targetTerrain = Add<Terrain>();
        tr.terrainData = new TerrainData { heightmapResolution = 5, size = V(40, 10, 80) };
        tr.transform.position = V(100, 0, 200); tr.terrainData.SetHeights(1, 2, new float[,] { { 0.3f } });
        // The terrain is 40 by 80 with 5 samples per side, so samples are 10 apart in x and 20
        // apart in z, and height 10 maps to 1. Local (21,5,61) becomes sample (2,0.5,3).
        Eq(V(2, 0.5f, 3), s.WorldToTerrainPostion(V(121, 5, 261)));
        // Sample (1,2) holds 0.3, which becomes world (110, 3, 240).
        Eq(V(120, 5, 260), s.TerrainToWorldPosition(V(2, 0.5f, 3))); Eq(V(110, 3, 240), s.TerrainToWorldPosition(1, 2));
        // World x 110 and z 240 map to sample column 1 and row 2, so the helper reads cell [2,1]
        // of a zeroed 5x5 grid.
        float h(float x, float y, float o, M m) { Vector3 w = V(x, y, 240); return s.CheckTerrainHeightValue(new float[5, 5], ref w, o, m)[2, 1]; }
        // An offset of 1 is added in world units before dividing by 10: (5+1)/10 = 0.6 and
        // (3.5+1)/10 = 0.45.
        Assert.Equal(0.1f, h(110, 1, 0, M.TargetHeight), 4); Assert.Equal(0.6f, h(110, 5, 1, M.OnlyIncreaseHeight), 4);
        Assert.Equal(0.45f, h(110, 3.5f, 1, M.OnlyIncreaseHeight), 4); Assert.Equal(0f, h(110, 5, 0, M.OnlyDecreaseHeigh));
        Assert.Equal(0f, h(110, 4, -2, M.OnlyIncreaseHeight)); Assert.Equal(0f, h(110, 2, 2, M.OnlyDecreaseHeigh));
        // x 150 lies past the terrain's far edge at 140, so the cell stays 0.
        Assert.Equal(0.1f, h(110, 1, 0, M.OnlyDecreaseHeigh), 4); Assert.Equal(0f, h(150, 1, 0, M.TargetHeight));
        Assert.Equal(2f, s.CheckFacePoint(1, 2, F.UpFace)); Assert.Equal(1f, s.CheckFacePoint(2, 1, F.DownFace));
    }
    [Fact] public void TerrainPlane() {
        TerrainPlaneSetter s = Add<TerrainPlaneSetter>(); s.gameObject.AddComponent<Collider>(); Transform b = s.transform;
        TerrainData d = (s.targetTerrain = Add<Terrain>()).terrainData = new TerrainData(); s.targetTerrain.transform.position = V(10, 0, 20);
        b.position = V(10, 300, 20); b.rotation = Quaternion.Euler(0, 45, 0); b.localScale = V(200, 60, 200);
        Add<Collider>().transform.position = V(10, 500, 145); float g(int x, int y) { return TerrainPlaneSetter.GetTerrainHeight(d, x, y); }
        // For sample (0,4), the up face writes 0.55 and the down face writes 0.45. Sample (3,3)
        // stays 0 in both cases.
        s.SetTerrainPlane(); Assert.Equal(0.55f, g(0, 4), 4); Assert.Equal(0f, g(3, 3));
        s.detectFace = F.DownFace; s.SetTerrainPlane(); Assert.Equal(0.45f, g(0, 4), 4); Assert.Equal(0f, g(3, 3));
    }
    [Fact] public void LevelStart() {
        LevelCreator c = Add<LevelCreator>(); c.startpoint = new GameObject().transform; c.number = 2;
        List<GameObject> m = new List<GameObject>(), f = new List<GameObject>();
        for (int i = 0; i < 5; i++) {
            GameObject o = new GameObject(); o.transform.position = V(i * 10, 0, 0);
            o.transform.rotation = Quaternion.Euler(90, 0, 0); m.Add(o); f.Add(new GameObject());
        }
        // Five missions sit 10 apart along x, each tilted 90 degrees about x, and two are
        // requested.
        c.missionlist = new List<GameObject>(m); c.finallist = new List<GameObject>(f); c.SendMessage("CreartLevel");
        // Destroyed Unity objects convert to false, so these counts give the survivors: 2 missions
        // and 1 finale.
        Assert.Equal(2, m.Count(o => o)); Assert.Equal(1, f.Count(o => o));
        // The start point's x, divided by 10, picks a mission index. That mission must have been
        // removed, and the start point sits at its x with z 2.5.
        int k = Mathf.RoundToInt(c.startpoint.position.x / 10); Assert.False(m[k]);
        Eq(V(k * 10, 0, 2.5f), c.startpoint.position);
    }
}
