// A stand-in for the Unity engine, not Unity: objects, game objects and their components. No
// rendering, collisions or rigid-body motion: those components hold their data only.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		readonly int id = ++lastId;
		internal bool removed;
		public string name;

		public int GetInstanceID () => id;

		// Takes effect at the end of the frame, t seconds from now.
		public static void Destroy (Object obj, float t = 0)
		{
			if (obj)
				Engine.removals.Add ((obj, Time.time + t));
		}

		// A removed object compares equal to null and tests false, as in Unity.
		public static implicit operator bool (Object o) => !ReferenceEquals (o, null) && !o.removed;

		public static bool operator == (Object a, Object b) => a ? ReferenceEquals (a, b) : !b;

		public static bool operator != (Object a, Object b) => !(a == b);

		public override bool Equals (object other) => base.Equals (other);

		public override int GetHashCode () => id;
	}

	public class MissingReferenceException : Exception
	{
		public MissingReferenceException (string message) : base (message)
		{
		}
	}

	public enum PrimitiveType
	{
		Cube
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal bool active = true;
		public string tag = "Untagged";
		readonly Transform ownTransform;

		// As in Unity, a destroyed object's transform can no longer be used.
		public Transform transform => removed ? throw new MissingReferenceException ("The GameObject " + name + " has been destroyed") : ownTransform;

		public GameObject ()
		{
			name = "New Game Object";
			ownTransform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component => components.OfType<T> ().FirstOrDefault ();

		public T[] GetComponentsInChildren<T> () where T : Component =>
			components.OfType<T> ().Concat (transform.children.SelectMany (c => c.gameObject.GetComponentsInChildren<T> ())).ToArray ();

		public void SetActive (bool value) => active = value;

		public static GameObject Find (string name) => Engine.objects.Find (o => o.active && o.name == name);

		public static GameObject[] FindGameObjectsWithTag (string tag) => Engine.objects.FindAll (o => o.tag == tag).ToArray ();

		// A unit cube mesh with a filter, a renderer and a box collider.
		public static GameObject CreatePrimitive (PrimitiveType type)
		{
			GameObject primitive = new GameObject ();
			primitive.name = type.ToString ();
			primitive.AddComponent<MeshFilter> ().mesh = new Mesh {
				vertices = Enumerable.Range (0, 8).Select (i => new Vector3 ((i & 1) - 0.5f, (i >> 1 & 1) - 0.5f, (i >> 2) - 0.5f)).ToArray ()
			};
			primitive.AddComponent<MeshRenderer> ();
			primitive.AddComponent<BoxCollider> ();
			return primitive;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T> ();
	}

	// Position, rotation and scale are held in world space; a parent only tracks its children.
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Transform parent {
			get => parentTransform;
			set => SetParent (value);
		}

		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;
		public Vector3 forward => rotation * Vector3.forward;

		public void SetParent (Transform p)
		{
			parentTransform?.children.Remove (this);
			parentTransform = p;
			p?.children.Add (this);
		}

		public void LookAt (Transform target) => rotation = Quaternion.LookRotation (target.position - position, Vector3.up);

		public Vector3 TransformDirection (Vector3 direction) => rotation * direction;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];

		public int subMeshCount => 1;

		public int[] GetTriangles (int submesh) => triangles;

		public Bounds bounds => Bounds.Of (vertices);
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Material : Object
	{
		public Color color = new Color (1, 1, 1);

		internal Material (string name)
		{
			this.name = name;
		}

		public Material (Material source)
		{
			name = source.name;
			color = source.color;
		}
	}

	public class Renderer : Component
	{
		Material instance;

		// Each renderer keeps its own copy of the material it is given.
		public Material material {
			get => instance;
			set => instance = value == null ? null : new Material (value);
		}

		// The mesh's box in world space.
		public Bounds bounds {
			get {
				Bounds mesh = GetComponent<MeshFilter> ().mesh.bounds;
				return Bounds.Of (Enumerable.Range (0, 8).Select (i => transform.position + transform.rotation * new Vector3 (
					((i & 1) == 0 ? mesh.min.x : mesh.max.x) * transform.localScale.x,
					((i & 2) == 0 ? mesh.min.y : mesh.max.y) * transform.localScale.y,
					((i & 4) == 0 ? mesh.min.z : mesh.max.z) * transform.localScale.z)));
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
	}

	public class MeshCollider : Collider
	{
	}

	public class CharacterController : Collider
	{
		// Moves by the whole motion: there are no collisions to stop it.
		public void Move (Vector3 motion) => transform.position += motion;
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		FreezePosition = 14,
		FreezeRotationX = 16,
		FreezeRotationY = 32,
		FreezeRotationZ = 64,
		FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public RigidbodyConstraints constraints;
	}
}
