// Stand-in for Unity's transforms, components, assets and UI (UnityEngine, UnityEngine.UI, UnityEngine.Events): real
// parent/child TRS math and plain data holders; no renderer, audio or physics engine (RaycastAll hits Colliders as unit cubes).
using System.Collections.Generic;

namespace UnityEngine {
    public class Transform : Component {
        internal Vector3 lp, ls = Vector3.one;
        internal Quaternion lr = Quaternion.identity;
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get { return lp; } set { lp = value; } }
        public Quaternion localRotation { get { return lr; } set { lr = value; } }
        public Vector3 localScale { get { return ls; } set { ls = value; } }
        public Vector3 position {
            get { return parentT == null ? lp : parentT.TransformPoint(lp); }
            set { lp = parentT == null ? value : parentT.InverseTransformPoint(value); }
        }
        public Quaternion rotation {
            get { return parentT == null ? lr : parentT.rotation * lr; }
            set { lr = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }
        internal Vector3 lossyScale { get { return parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls); } }
        public Transform root { get { return parentT == null ? this : parentT.root; } }
        public Transform parent { get { return parentT; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays) {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            if (parentT != null) {
                parentT.children.Remove(this);
            }
            parentT = p;
            if (p != null) {
                p.children.Add(this);
            }
            if (worldPositionStays) {
                position = pos;
                rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                ls = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
            }
        }
        public Transform GetChild(int index) { return children[index]; }
        public Transform Find(string path) {
            Transform t = this;
            foreach (string part in path.Split('/')) {
                Transform next = null;
                foreach (Transform child in t.children) {
                    if (child.name == part) {
                        next = child;
                        break;
                    }
                }
                if (next == null) {
                    return null;
                }
                t = next;
            }
            return t;
        }
        public bool IsChildOf(Transform p) {
            for (Transform t = this; t != null; t = t.parentT) {
                if (t == p) {
                    return true;
                }
            }
            return false;
        }
        public void Translate(float x, float y, float z) { position = position + rotation * new Vector3(x, y, z); }
        public Vector3 TransformPoint(Vector3 p) {
            Vector3 local = lp + lr * Vector3.Scale(ls, p);
            return parentT == null ? local : parentT.TransformPoint(local);
        }
        public Vector3 InverseTransformPoint(Vector3 p) {
            Vector3 v = Quaternion.Inverse(lr) * ((parentT == null ? p : parentT.InverseTransformPoint(p)) - lp);
            return new Vector3(v.x / ls.x, v.y / ls.y, v.z / ls.z);
        }
    }

    public class RectTransform : Transform {
        public Vector2 sizeDelta;
        /// <summary>
        /// Both anchored positions read and write localPosition directly and ignore anchors and
        /// pivot, whereas Unity measures anchoredPosition from the anchor reference point.
        /// </summary>
        public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, lp.z); } }
        public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }
    }

    public class Collider : Component { }

    public class Rigidbody : Component {
        public Vector3 velocity;
    }

    public class Texture : Object { }

    public class Texture2D : Texture {
    }

    public class Sprite : Object { }

    public class TextAsset : Object {
        public string text = "";
    }

    public class Material : Object {
        Dictionary<string, object> props = new Dictionary<string, object>();
        public Color color { get { return props.ContainsKey("_Color") ? (Color)props["_Color"] : Color.white; } set { props["_Color"] = value; } }
        public void SetTexture(string name, Texture value) { props[name] = value; }
        public void SetColor(string name, Color value) { props[name] = value; }
    }

    public class Renderer : Component {
        Material _material;
        /// <summary>
        /// The first read creates a blank Material that is kept from then on, whereas Unity's
        /// renderer.material gives a per-renderer copy of the shared material.
        /// </summary>
        public Material material { get { return _material ?? (_material = new Material()); } set { _material = value; } }
    }

    public class Light : Behaviour {
        public Color color = Color.white;
    }

    public class Projector : Behaviour { }

    public class Terrain : Behaviour {
        public TerrainData terrainData;
        public static Terrain activeTerrain { get { return FindObjectOfType<Terrain>(); } }
    }

    public class TerrainData : Object {
        float[,] heights = new float[33, 33];
        public Vector3 size = new Vector3(1000, 600, 1000);
        public int heightmapResolution {
            get { return heights.GetLength(0); }
            set { heights = new float[value, value]; }
        }
        public Vector3 heightmapScale {
            get { return new Vector3(size.x / (heightmapResolution - 1), size.y, size.z / (heightmapResolution - 1)); }
        }
        public float[,] GetHeights(int xBase, int yBase, int width, int height) {
            float[,] result = new float[height, width];
            for (int y = 0; y < height; y++) {
                for (int x = 0; x < width; x++) {
                    result[y, x] = heights[yBase + y, xBase + x];
                }
            }
            return result;
        }
        public void SetHeights(int xBase, int yBase, float[,] values) {
            for (int y = 0; y < values.GetLength(0); y++) {
                for (int x = 0; x < values.GetLength(1); x++) {
                    heights[yBase + y, xBase + x] = values[y, x];
                }
            }
        }
    }

    public struct RaycastHit {
        public Collider collider;
        public Vector3 point;
    }

    public static class Physics {
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance) {
            List<RaycastHit> hits = new List<RaycastHit>();
            direction = direction / direction.magnitude;
            foreach (GameObject go in StandIn.all) {
                if (!go.activeInHierarchy) {
                    continue;
                }
                foreach (Component c in go.components) {
                    if (!(c is Collider) || c.IsDead) {
                        continue;
                    }
                    Vector3 o = c.transform.InverseTransformPoint(origin), d = c.transform.InverseTransformPoint(origin + direction) - o;
                    float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z };
                    float near = float.NegativeInfinity, far = float.PositiveInfinity;
                    for (int i = 0; i < 3; i++) {
                        float a = (-0.5f - os[i]) / ds[i], b = (0.5f - os[i]) / ds[i];
                        near = Mathf.Max(near, ds[i] != 0 ? Mathf.Min(a, b) : Mathf.Abs(os[i]) <= 0.5f ? near : float.PositiveInfinity);
                        far = Mathf.Min(far, ds[i] != 0 ? Mathf.Max(a, b) : far);
                    }
                    if (near >= 0 && near <= far && near <= maxDistance) {
                        hits.Add(new RaycastHit { collider = (Collider)c, point = origin + direction * near });
                    }
                }
            }
            return hits.ToArray();
        }
    }

    public class Mesh : Object {
        public int[] triangles = new int[0];
    }

    public class MeshFilter : Component {
        public Mesh sharedMesh;
    }

    public class SkinnedMeshRenderer : Renderer {
        public Mesh sharedMesh;
    }

    public static class Gizmos {
        public static Color color;
        /// <summary>
        /// Draws nothing in this stub, whereas Unity draws a solid sphere among the Scene view
        /// gizmos.
        /// </summary>
        public static void DrawSphere(Vector3 center, float radius) { }
    }
}

namespace UnityEngine.Events {
    public delegate void UnityAction();

    public class UnityEvent {
        internal List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() {
            foreach (UnityAction call in listeners.ToArray()) {
                call();
            }
        }
    }
}

namespace UnityEngine.UI {
    public class Image : MonoBehaviour {
        public Color color = Color.white;
        public Sprite sprite;
        public float fillAmount = 1;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
        /// <summary>
        /// Does nothing in this stub, whereas Unity resizes the RectTransform to the sprite's pixel
        /// size.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class Text : MonoBehaviour {
        public string text = "";
        public int fontSize = 14;
    }

    public class Button : MonoBehaviour {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}
