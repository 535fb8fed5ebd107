// Stand-in for the Unity engine: meshes, materials, shaders, renderers, text, particles and sound. Nothing is drawn; the data is kept for the host.
using System;
using System.Collections.Generic;

namespace UnityEngine {

  // The arrays are copied in and out, as Unity's are.
  public sealed class Mesh : Object {
    Vector3[] mVertices = new Vector3[0];
    Vector2[] mUv = new Vector2[0];
    Vector2[] mUv2 = new Vector2[0];
    int[] mTriangles = new int[0];

    public Mesh() { }

    internal Mesh(Mesh source) {
      name = source.name + " Instance";
      mVertices = Copy(source.mVertices);
      mUv = Copy(source.mUv);
      mUv2 = Copy(source.mUv2);
      mTriangles = Copy(source.mTriangles);
    }

    static T[] Copy<T>(T[] array) => array == null ? new T[0] : (T[])array.Clone();

    public Vector3[] vertices {
      get { return Copy(mVertices); }
      set { mVertices = Copy(value); }
    }

    public Vector2[] uv {
      get { return Copy(mUv); }
      set { mUv = Copy(value); }
    }

    public Vector2[] uv2 {
      get { return Copy(mUv2); }
      set { mUv2 = Copy(value); }
    }

    public int[] triangles {
      get { return Copy(mTriangles); }
      set { mTriangles = Copy(value); }
    }
  }

  public sealed class MeshFilter : Component {
    Mesh mInstance;

    [field: SerializeField] public Mesh sharedMesh { get; set; }

    // A mesh of this filter's own, so clones never share it.
    public Mesh mesh {
      get {
        if (mInstance == null) {
          mInstance = sharedMesh == null ? new Mesh() : new Mesh(sharedMesh);
          sharedMesh = mInstance;
        }
        return mInstance;
      }
      set {
        mInstance = value;
        sharedMesh = value;
      }
    }
  }

  public sealed class Shader : Object {
    static readonly Dictionary<string, Shader> known = new Dictionary<string, Shader>();

    Shader() { }

    // One shader per name, made on the first call.
    public static Shader Find(string name) {
      if (!known.TryGetValue(name, out Shader found)) {
        found = new Shader { name = name };
        known[name] = found;
      }
      return found;
    }
  }

  public sealed class Material : Object {
    public Material(Shader shader) {
      this.shader = shader;
    }

    public Material(Material source) {
      name = source.name;
      shader = source.shader;
      color = source.color;
    }

    public Shader shader { get; set; }
    public Color color { get; set; } = Color.white;
  }

  public class Renderer : Component {
    Material mInstance;

    [field: SerializeField] public Material sharedMaterial { get; set; }

    // A material of this renderer's own, so clones never share it.
    public Material material {
      get {
        if (mInstance == null) {
          mInstance = sharedMaterial == null ? new Material((Shader)null) : new Material(sharedMaterial);
          mInstance.name = mInstance.name + " (Instance)";
          sharedMaterial = mInstance;
        }
        return mInstance;
      }
      set {
        mInstance = value;
        sharedMaterial = value;
      }
    }
  }

  public class MeshRenderer : Renderer { }

  public sealed class TextMesh : Component {
    [field: SerializeField] public string text { get; set; } = "";
  }

  public sealed class ParticleSystem : Component { }

  public sealed class AudioSource : Component {
    public void Play() {
      Host.Requests.Add("sound " + gameObject.name);
    }
  }
}
