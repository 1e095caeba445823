// Stand-in for the Unity engine's 2D physics: bodies fall and move, and boxes that begin to
// overlap tell the scripts on both. No collision response. Not Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}

	public class Collider2D : Component
	{
		public bool isTrigger;
	}

	/// <summary>
	/// A box of this size in its object's units, centred on it and not turned with it.
	/// </summary>
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);
	}

	public class Collision2D
	{
		public Collider2D collider;
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0f, -9.81f);
		static HashSet<(BoxCollider2D, BoxCollider2D)> s_touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

		internal static void Simulate(float deltaTime)
		{
			foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
			{
				body.velocity += gravity * deltaTime;
				body.transform.position += (Vector3)(body.velocity * deltaTime);
			}

			BoxCollider2D[] boxes = Object.FindObjectsOfType<BoxCollider2D>();
			HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			for (int i = 0; i < boxes.Length; i++)
			{
				for (int j = i + 1; j < boxes.Length; j++)
				{
					BoxCollider2D a = boxes[i], b = boxes[j];
					if ((a.rigidbody2D || b.rigidbody2D) && Overlap(a, b) && touching.Add((a, b)) && !s_touching.Contains((a, b)))
					{
						if (a.isTrigger || b.isTrigger)
						{
							a.gameObject.SendMessage("OnTriggerEnter2D", b);
							b.gameObject.SendMessage("OnTriggerEnter2D", a);
						}
						else
						{
							a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = b });
							b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = a });
						}
					}
				}
			}
			s_touching = touching;
		}

		static bool Overlap(BoxCollider2D a, BoxCollider2D b)
		{
			Vector3 distance = a.transform.position - b.transform.position;
			Vector3 reach = (Vector3.Scale(a.size, a.transform.lossyScale) + Vector3.Scale(b.size, b.transform.lossyScale)) * 0.5f;
			return Math.Abs(distance.x) < Math.Abs(reach.x) && Math.Abs(distance.y) < Math.Abs(reach.y);
		}
	}
}
