// Stand-in for the Unity engine: 2D physics. Compiles now; plain boxes come with the game's issue.
namespace UnityEngine
{
	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1f;
		public void Sleep() { }
		public void WakeUp() { }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public static class Physics2D
	{
		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) { return null; }
		public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, int layerMask) { return null; }
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) { return new RaycastHit2D(); }
		internal static void Simulate(float step) { }
	}
}
