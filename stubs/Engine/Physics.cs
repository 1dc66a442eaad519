// Stand-in for the engine's orthographic camera and 2D physics: point tests and contacts by collider bounds, no simulation.
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5;

		public float aspect { get { return Screen.width / (float)Screen.height; } }

		public static Camera main
		{
			get { return Engine.components.OfType<Camera>().FirstOrDefault(c => !c.destroyed && c.isActiveAndEnabled && c.tag == "MainCamera"); }
		}

		public static Camera[] allCameras
		{
			get { return Engine.components.OfType<Camera>().Where(c => !c.destroyed && c.isActiveAndEnabled).ToArray(); }
		}

		public static int allCamerasCount { get { return allCameras.Length; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
				c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width,
				((p.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, p.z - c.z);
		}
	}

	public abstract class Collider2D : Behaviour
	{
		public Vector2 offset;

		protected abstract Vector2 Size { get; }

		protected virtual Vector2 Center { get { return Vector2.zero; } }

		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				Vector2 local = Center + offset;
				return new Bounds((Vector2)transform.position + new Vector2(local.x * s.x, local.y * s.y), new Vector2(Size.x * s.x, Size.y * s.y));
			}
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		protected override Vector2 Size { get { return size; } }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		protected override Vector2 Size { get { return new Vector2(radius * 2, radius * 2); } }
	}

	public class PolygonCollider2D : Collider2D
	{
		public Vector2[] points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };

		protected override Vector2 Size
		{
			get { return new Vector2(points.Max(p => p.x) - points.Min(p => p.x), points.Max(p => p.y) - points.Min(p => p.y)); }
		}

		protected override Vector2 Center
		{
			get { return new Vector2((points.Max(p => p.x) + points.Min(p => p.x)) / 2, (points.Max(p => p.y) + points.Min(p => p.y)) / 2); }
		}
	}

	public class Collision2D
	{
		public Collider2D collider { get; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }

		internal Collision2D(Collider2D other) { collider = other; }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Transform transform { get { return collider ? collider.transform : null; } }
		public Vector2 point { get; internal set; }

		public static implicit operator bool(RaycastHit2D hit) { return hit.collider; }
	}

	public static class Physics2D
	{
		public const int IgnoreRaycastLayer = 2;

		// The scripts only cast with a zero direction: a point test of the colliders under origin.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -5)
		{
			// Distance and layerMask are ignored, unlike Unity, which filters by them. Only the
			// Ignore Raycast layer is left out, and the point given is the origin, not a point on
			// the collider's edge.
			return new RaycastHit2D { collider = PointTest(origin, false), point = origin };
		}

		/// <summary>
		/// Each collider is tested by its bounds box. A circle or polygon therefore catches points
		/// near its corners that Unity's shape-exact test would miss.
		/// </summary>
		internal static Collider2D PointTest(Vector2 point, bool includeIgnored)
		{
			return Engine.components.OfType<Collider2D>()
				.Where(c => !c.destroyed && c.isActiveAndEnabled && (includeIgnored || c.gameObject.layer != IgnoreRaycastLayer) && c.bounds.Contains(point))
				.OrderBy(c => c.transform.position.z).FirstOrDefault();
		}
	}
}
