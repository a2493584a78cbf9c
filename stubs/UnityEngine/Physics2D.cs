// Stand-in for the Unity engine (UnityEngine): 2D physics with axis-aligned boxes.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1;
		public float rotation;
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;

		internal virtual Rect Box() => new Rect();

		internal bool Live => enabled && !Gone && gameObject.activeInHierarchy;

		/// <summary>
		/// Checks the boxes as they stand now, unlike Unity, which answers from the contacts of the
		/// last physics step.
		/// </summary>
		public bool IsTouching(Collider2D collider) => Live && collider.Live && Box().Touches(collider.Box());
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		public Vector2 offset;

		/// <summary>
		/// The box in world units, scaled and mirrored with its transform.
		/// </summary>
		internal override Rect Box()
		{
			Vector3 scale = transform.lossyScale;
			Vector3 center = transform.position + Vector3.Scale(scale, offset);
			float width = size.x * System.Math.Abs(scale.x), height = size.y * System.Math.Abs(scale.y);
			return new Rect(center.x - width / 2, center.y - height / 2, width, height);
		}
	}

	public class Collision2D
	{
		public Collider2D collider;
	}

	public static class Physics2D
	{
		static readonly Vector2 gravity = new Vector2(0, -9.81f);
		static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>(), overlaps = new HashSet<(Collider2D, Collider2D)>();

		/// <summary>
		/// Moves the bodies, stops a dynamic body on a solid collider without a body, and sends
		/// OnCollisionEnter2D and OnTriggerEnter2D for the pairs that have just met.
		/// </summary>
		internal static void Step(float deltaTime)
		{
			// Only a dynamic body against a solid collider without a body is pushed out, and only
			// Enter messages are sent; Unity also collides dynamic bodies with each other and
			// sends Stay and Exit messages.
			List<Collider2D> colliders = Host.Active().SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
			List<Collider2D> solids = colliders.Where(c => !c.isTrigger && c.GetComponent<Rigidbody2D>() is null).ToList();
			HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
			foreach (Rigidbody2D body in Host.Active().Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b is not null).ToList())
			{
				body.velocity += gravity * (body.gravityScale * deltaTime);
				body.transform.position += (Vector3)(body.velocity * deltaTime);
				Collider2D own = body.GetComponent<Collider2D>();
				if (own is null || !own.Live || own.isTrigger)
					continue;
				foreach (Collider2D solid in solids.Where(s => s.Live && own.Box().Touches(s.Box())))
				{
					Rect a = own.Box(), b = solid.Box();
					float up = b.yMax - a.y, down = a.yMax - b.y, right = b.xMax - a.x, left = a.xMax - b.x;
					float vertical = System.Math.Min(up, down), horizontal = System.Math.Min(right, left);
					if (vertical <= horizontal)
					{
						body.transform.position += new Vector3(0, up < down ? up : -down, 0);
						body.velocity.y = 0;
					}
					else
					{
						body.transform.position += new Vector3(right < left ? right : -left, 0, 0);
						body.velocity.x = 0;
					}
					touching.Add((own, solid));
					if (!contacts.Contains((own, solid)))
					{
						Host.Send(body.gameObject, "OnCollisionEnter2D", new Collision2D { collider = solid });
						Host.Send(solid.gameObject, "OnCollisionEnter2D", new Collision2D { collider = own });
					}
				}
			}
			contacts = touching;

			HashSet<(Collider2D, Collider2D)> met = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					if ((!a.isTrigger && !b.isTrigger) || a.gameObject == b.gameObject || !a.IsTouching(b))
						continue;
					met.Add((a, b));
					if (overlaps.Contains((a, b)))
						continue;
					Host.Send(a.gameObject, "OnTriggerEnter2D", b);
					Host.Send(b.gameObject, "OnTriggerEnter2D", a);
				}
			overlaps = met;
		}

		internal static void Clear()
		{
			contacts.Clear();
			overlaps.Clear();
		}
	}
}
